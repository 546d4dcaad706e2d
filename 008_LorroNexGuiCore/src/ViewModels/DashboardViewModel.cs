/*
 * Holds the dashboard state a GUI binds to: connection identity, traffic totals and rates, peers,
 * a text snapshot for a monitor view, and a one-day, per-minute traffic history. Callers push data
 * in through the Update and Set methods. UpdateTraffic refreshes the shown counters and rates and
 * also feeds AccumulateDayHistory, which averages samples per local minute and hands each finished
 * minute to FlushBucket. FlushBucket appends to DayHistory, trims it to a day, and writes it to a
 * JSON file at most once a minute; the constructor reloads that file so the chart survives
 * restarts. The monitor text is rebuilt after traffic or peer updates only while IsTopMonitoring
 * is on.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using CommunityToolkit.Mvvm.ComponentModel;
using LorroNex.Gui.Core.Collections;
using LorroNex.Gui.Core.Converters;
using LorroNex.Gui.Core.Models;
using LorroNex.Gui.Core.Services;

namespace LorroNex.Gui.Core.ViewModels;

public partial class DashboardViewModel : ObservableObject
{
    private readonly ILocalApiService _localApiService;

    [ObservableProperty]
    private string _nodeId = string.Empty;

    [ObservableProperty]
    private string _hostname = string.Empty;

    [ObservableProperty]
    private string _virtualIp = string.Empty;

    [ObservableProperty]
    private string _virtualIpv6 = string.Empty;

    [ObservableProperty]
    private string _serverUrl = string.Empty;

    [ObservableProperty]
    private string _interfaceName = string.Empty;

    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(FormattedConnectedDuration))]
    private DateTime? _connectedSince;

    [ObservableProperty]
    private long _totalBytesSent;

    [ObservableProperty]
    private long _totalBytesReceived;

    [ObservableProperty]
    private int _onlinePeers;

    [ObservableProperty]
    private int _totalPeers;

    [ObservableProperty]
    private string _formattedBytesSent = "0 B";

    [ObservableProperty]
    private string _formattedBytesReceived = "0 B";

    [ObservableProperty]
    private string _formattedSendRate = "0 bps";

    [ObservableProperty]
    private string _formattedReceiveRate = "0 bps";

    [ObservableProperty]
    private bool _isTopMonitoring;

    [ObservableProperty]
    private string _topMonitoringText = string.Empty;

    public RangeObservableCollection<PeerInfo> Peers { get; } = new();

    private const int MaxDayPoints = 1440; // 1 day at 1-min granularity
    public ObservableCollection<TrafficDataPoint> DayHistory { get; } = new();
    /// <summary>
    /// Start of the minute currently being averaged; MinValue means no sample has arrived yet, so
    /// the first sample sets it instead of flushing.
    /// </summary>
    private DateTime _bucketStart = DateTime.MinValue;
    /// <summary>
    /// Running sums and sample count for the open minute; FlushBucket divides by the count and
    /// resets all three.
    /// </summary>
    private double _bucketSendSum, _bucketRecvSum;
    private int _bucketCount;
    /// <summary>
    /// MinValue makes the first flush save at once, since the time elapsed from it is far more than
    /// 60 seconds.
    /// </summary>
    private DateTime _lastSaveUtc = DateTime.MinValue;

    public DashboardViewModel(ILocalApiService localApiService)
    {
        _localApiService = localApiService;
        LoadDayHistory();
    }

    /// <summary>
    /// Byte totals and time of the previous UpdateTraffic call, used to derive a rate when an event
    /// carries no rate of its own.
    /// </summary>
    private long _lastTopBytesSent;
    private long _lastTopBytesReceived;

    [ObservableProperty]
    private bool _isConnected;

    private DateTime _lastTopUpdateTime = DateTime.MinValue;

    /// <summary>
    /// Builds the path under the user's application data folder and creates the folder on each
    /// access, so both load and save can assume it exists.
    /// </summary>
    private static string DayHistoryPath
    {
        get
        {
            var dir = System.IO.Path.Combine(
                Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "LorroNex");
            System.IO.Directory.CreateDirectory(dir);
            return System.IO.Path.Combine(dir, "traffic-day.json");
        }
    }

    /// <summary>
    /// Groups samples by local wall-clock minute. Example: samples at 10:00:15 and 10:00:45 with
    /// send rates 100 and 300 stay in the 10:00 bucket; the first sample at 10:01 flushes a 10:00
    /// point with send rate 200 and opens the 10:01 bucket.
    /// </summary>
    private void AccumulateDayHistory(TrafficDataPoint e)
    {
        // A default timestamp falls back to the current local time, so an event without one still
        // lands in the present minute.
        var local = (e.Timestamp == default ? DateTime.Now : e.Timestamp.ToLocalTime());
        var bucket = new DateTime(local.Year, local.Month, local.Day,
                                  local.Hour, local.Minute, 0);

        if (_bucketStart == DateTime.MinValue) _bucketStart = bucket;
        // Only a later minute closes the bucket; a sample whose minute is earlier than the open
        // one is averaged into the open minute.
        if (bucket > _bucketStart)
        {
            FlushBucket();
            _bucketStart = bucket;
        }
        // Negative rates count as zero so they cannot pull the minute's average below zero.
        _bucketSendSum += Math.Max(0, e.SendRateBps);
        _bucketRecvSum += Math.Max(0, e.ReceiveRateBps);
        _bucketCount++;
    }

    /// <summary>
    /// The open minute is written only when a sample from a later minute arrives, so the newest
    /// partial minute is absent from DayHistory and the file until then.
    /// </summary>
    private void FlushBucket()
    {
        if (_bucketCount == 0) return;
        DayHistory.Add(new TrafficDataPoint
        {
            Timestamp = _bucketStart,
            SendRateBps = _bucketSendSum / _bucketCount,
            ReceiveRateBps = _bucketRecvSum / _bucketCount,
        });
        _bucketSendSum = _bucketRecvSum = 0;
        _bucketCount = 0;
        while (DayHistory.Count > MaxDayPoints) DayHistory.RemoveAt(0);

        // Saves are throttled to one per minute even if several buckets flush close together.
        if ((DateTime.UtcNow - _lastSaveUtc).TotalSeconds >= 60)
        {
            SaveDayHistory();
            _lastSaveUtc = DateTime.UtcNow;
        }
    }

    private void LoadDayHistory()
    {
        // A missing, unreadable or malformed file leaves DayHistory empty instead of failing
        // construction.
        try
        {
            if (!System.IO.File.Exists(DayHistoryPath)) return;
            var json = System.IO.File.ReadAllText(DayHistoryPath);
            var data = System.Text.Json.JsonSerializer.Deserialize<List<TrafficDataPoint>>(json);
            if (data == null) return;
            // Points older than 24 hours from now are dropped and the rest are sorted, so a file
            // left from days ago loads as an empty or partial chart.
            var cutoff = DateTime.Now.AddHours(-24);
            foreach (var p in data.Where(p => p.Timestamp >= cutoff).OrderBy(p => p.Timestamp))
                DayHistory.Add(p);
        }
        catch (Exception) { /* ignore bad file */ }
    }

    private void SaveDayHistory()
    {
        // Write failures are ignored; the next throttled flush tries again with the full list.
        try
        {
            var json = System.Text.Json.JsonSerializer.Serialize(DayHistory.ToList());
            System.IO.File.WriteAllText(DayHistoryPath, json);
        }
        catch (Exception) { /* swallow */ }
    }

    /// <summary>
    /// Totals are taken as they are from the event. Rates come from the event when it carries any,
    /// and otherwise from byte deltas since the previous call.
    /// </summary>
    public void UpdateTraffic(TrafficDataPoint trafficEvent)
    {
        AccumulateDayHistory(trafficEvent);
        TotalBytesSent = trafficEvent.BytesSent;
        TotalBytesReceived = trafficEvent.BytesReceived;
        FormattedBytesSent = FormatBytes(trafficEvent.BytesSent);
        FormattedBytesReceived = FormatBytes(trafficEvent.BytesReceived);
        if (trafficEvent.SendRateBps > 0 || trafficEvent.ReceiveRateBps > 0)
        {
            FormattedSendRate = FormatRate((long)trafficEvent.SendRateBps);
            FormattedReceiveRate = FormatRate((long)trafficEvent.ReceiveRateBps);
        }
        else if (_lastTopUpdateTime != DateTime.MinValue)
        {
            // Fallback rate is byte deltas over elapsed seconds, times 8 for bits. Example:
            // 1,000,000 more bytes sent over 2 s gives 500,000 B/s and 4,000,000 bps. Negative
            // deltas, as after a counter reset, count as zero. On the first call with zero rates,
            // the shown rates keep their previous values.
            var deltaSent = trafficEvent.BytesSent - _lastTopBytesSent;
            var deltaRecv = trafficEvent.BytesReceived - _lastTopBytesReceived;
            var deltaTime = (DateTime.UtcNow - _lastTopUpdateTime).TotalSeconds;

            if (deltaTime > 0)
            {
                var sendRateBps = (long)(Math.Max(0, deltaSent) / deltaTime);
                var recvRateBps = (long)(Math.Max(0, deltaRecv) / deltaTime);
                FormattedSendRate = FormatRate(sendRateBps * 8);
                FormattedReceiveRate = FormatRate(recvRateBps * 8);
            }
        }

        // Recorded on every call, including ones that used the event's own rates, so the next
        // fallback delta spans only one interval.
        _lastTopBytesSent = trafficEvent.BytesSent;
        _lastTopBytesReceived = trafficEvent.BytesReceived;
        _lastTopUpdateTime = DateTime.UtcNow;

        if (IsTopMonitoring)
        {
            UpdateTopMonitoringText();
        }
    }

    public void UpdateConnectionStatus(ConnectionStatusInfo status)
    {
        // Identity fields (node ID, IPv4, IPv6 and connection start) are blanked while not yet or
        // no longer connected, while rejected, and while registration is absent or temporary.
        // Hostname, server URL and interface name are always copied.
        var registrationStatus = LorroNex.Shared.Models.Common.NodeRegistrationStatusMapper.FromWireString(status.RegistrationStatus);
        var hidesAssignmentIdentity =
            status.State is ConnectionState.Disconnected
                or ConnectionState.Connecting
                or ConnectionState.Pending
                or ConnectionState.Rejected ||
            registrationStatus is LorroNex.Shared.Models.Common.NodeRegistrationStatus.NotRegistered
                or LorroNex.Shared.Models.Common.NodeRegistrationStatus.TempAssigned;

        NodeId = hidesAssignmentIdentity ? string.Empty : status.NodeId;
        Hostname = status.Hostname;
        VirtualIp = hidesAssignmentIdentity ? string.Empty : status.VirtualIp;
        VirtualIpv6 = hidesAssignmentIdentity ? string.Empty : (status.VirtualIpv6 ?? string.Empty);
        ServerUrl = status.ServerUrl;
        InterfaceName = status.InterfaceName;
        ConnectedSince = hidesAssignmentIdentity ? null : status.ConnectedSince;
        // True only for Connected, so Pending and Rejected both read as not connected.
        IsConnected = status.State == ConnectionState.Connected;
    }

    public void UpdateConnectedSince(DateTime? connectedSince)
    {
        ConnectedSince = connectedSince;
    }

    /// <summary>
    /// Resets only the identity fields; IsConnected, traffic counters, peers and day history are
    /// left as they are.
    /// </summary>
    public void ClearConnectionInfo()
    {
        NodeId = string.Empty;
        Hostname = string.Empty;
        VirtualIp = string.Empty;
        VirtualIpv6 = string.Empty;
        ServerUrl = string.Empty;
        InterfaceName = string.Empty;
        ConnectedSince = null;
    }

    /// <summary>
    /// Blank or whitespace arguments never overwrite, so a partial assignment fills in values
    /// without erasing ones already shown.
    /// </summary>
    public void SetAssignedConnectionInfo(string nodeId, string virtualIp, string virtualIpv6)
    {
        if (!string.IsNullOrWhiteSpace(nodeId))
            NodeId = nodeId;

        if (!string.IsNullOrWhiteSpace(virtualIp))
            VirtualIp = virtualIp;

        if (!string.IsNullOrWhiteSpace(virtualIpv6))
            VirtualIpv6 = virtualIpv6;
    }

    /// <summary>
    /// Applies the same blank-skipping rule as the three-argument overload, extended to the
    /// interface name.
    /// </summary>
    public void SetAssignedConnectionInfo(string nodeId, string virtualIp, string virtualIpv6, string interfaceName)
    {
        SetAssignedConnectionInfo(nodeId, virtualIp, virtualIpv6);

        if (!string.IsNullOrWhiteSpace(interfaceName))
            InterfaceName = interfaceName;
    }

    /// <summary>
    /// Refreshes totals and peer counts only; the formatted rates stay as the last UpdateTraffic
    /// left them.
    /// </summary>
    public void UpdateDashboard(DashboardInfo dashboard)
    {
        TotalBytesSent = dashboard.TotalBytesSent;
        TotalBytesReceived = dashboard.TotalBytesReceived;
        TotalPeers = dashboard.TotalPeers;
        OnlinePeers = dashboard.OnlinePeers;
        FormattedBytesSent = FormatBytes(dashboard.TotalBytesSent);
        FormattedBytesReceived = FormatBytes(dashboard.TotalBytesReceived);
        // The uptime is measured against the clock, so each refresh shows it anew.
        OnPropertyChanged(nameof(FormattedConnectedDuration));
    }

    /// <summary>
    /// Replaces the whole peer list, then rebuilds the monitor text from it when monitoring is on.
    /// </summary>
    public void UpdatePeers(List<PeerInfo> peers)
    {
        Peers.ReplaceAll(peers);
        if (IsTopMonitoring)
        {
            UpdateTopMonitoringText();
        }
    }

    /// <summary>
    /// Turning monitoring on renders the text immediately; turning it off leaves the last text in
    /// place.
    /// </summary>
    partial void OnIsTopMonitoringChanged(bool value)
    {
        if (value)
        {
            UpdateTopMonitoringText();
        }
    }

    /// <summary>
    /// Renders a fixed-width plain-text report from the current property values and peer list.
    /// Padding such as -20 for hostnames left-aligns columns, and longer values push later columns
    /// to the right.
    /// </summary>
    private void UpdateTopMonitoringText()
    {
        var now = DateTime.Now;
        var onlineCount = Peers.Count(p => p.IsOnline);

        var sb = new System.Text.StringBuilder();
        sb.AppendLine($"LorroNex Network Monitor - {now:yyyy-MM-dd HH:mm:ss}");
        sb.AppendLine(new string('=', 60));
        sb.AppendLine($"Node: {Hostname,-20} Virtual IP: {VirtualIp}");
        if (!string.IsNullOrEmpty(VirtualIpv6))
            sb.AppendLine($"{"",-24} IPv6: {VirtualIpv6}");
        sb.AppendLine(new string('-', 60));
        sb.AppendLine();
        sb.AppendLine($"Network Statistics:");
        sb.AppendLine($"  Total Sent:     {FormatBytes(TotalBytesSent),-15} ({FormattedSendRate}/s)");
        sb.AppendLine($"  Total Received: {FormatBytes(TotalBytesReceived),-15} ({FormattedReceiveRate}/s)");
        sb.AppendLine();
        sb.AppendLine($"Peers: {Peers.Count} total, {onlineCount} online");
        sb.AppendLine(new string('-', 60));

        foreach (var peer in Peers)
        {
            var status = peer.IsOnline ? "Online" : "Offline";
            sb.AppendLine($"  {peer.VirtualIp,-18} {peer.Hostname,-20} {status,-8} Sent: {FormatBytes(peer.BytesSent),-10} Recv: {FormatBytes(peer.BytesReceived),-10}");
        }

        TopMonitoringText = sb.ToString();
    }

    /// <summary>
    /// Computed from ConnectedSince against the UTC clock, and re-announced when ConnectedSince
    /// changes and on each UpdateDashboard. Examples: 27h20m shows as 1d 3h, 2h05m as 2h 5m, and 45
    /// s as 0m 45s.
    /// </summary>
    public string FormattedConnectedDuration
    {
        get
        {
            if (ConnectedSince == null)
                return LocalizationService.Instance.T("Dashboard_NotAvailable");

            var duration = DateTime.UtcNow - ConnectedSince.Value;
            if (duration.TotalDays >= 1)
                return $"{(int)duration.TotalDays}d {duration.Hours}h";
            if (duration.TotalHours >= 1)
                return $"{(int)duration.TotalHours}h {duration.Minutes}m";
            return $"{duration.Minutes}m {duration.Seconds}s";
        }
    }

    private static string FormatBytes(long bytes) => Formatter.FormatBytes(bytes);
    private static string FormatRate(long bitsPerSecond) => Formatter.FormatRate(bitsPerSecond);
}
