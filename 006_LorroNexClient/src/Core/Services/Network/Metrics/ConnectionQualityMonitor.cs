/*
 * Measures per-peer connection quality by pinging each registered peer's virtual IP on a timer and
 * feeding each outcome into that peer's metrics and ping statistics. RegisterPeer and
 * UnregisterPeer keep two dictionaries, both keyed by node id, in step. Each tick runs at most one
 * check at a time. A check pings every peer concurrently, recomputes quality, raises
 * QualityChanged when the quality differs, and raises latency or packet-loss alerts while their
 * thresholds are exceeded. GenerateReport builds a snapshot of every peer's figures together with
 * network-wide means.
 */
using System.Collections.Concurrent;
using System.Net;
using LorroNex.Client.Core.Services.Network.Connection;
using LorroNex.Client.Services;
using ConnectionQuality = LorroNex.Client.Core.Services.Network.Connection.ConnectionQuality;

namespace LorroNex.Client.Core.Services.Network.Metrics;

public class ConnectionQualityMonitor : NetworkComponentBase
{
    /// <summary>
    /// Per-peer metrics keyed by node id; the keys of this dictionary decide which peers get pinged
    /// on each tick.
    /// </summary>
    private readonly ConcurrentDictionary<string, PeerQualityMetrics> _metrics = new();
    /// <summary>
    /// Ping statistics keyed by the same node ids as _metrics; CheckPeerQualityAsync reads it by
    /// indexer, so it expects an entry for every peer that has metrics.
    /// </summary>
    private readonly ConcurrentDictionary<string, PingStatistics> _pingStats = new();
    private Timer? _monitoringTimer;
    private readonly Serilog.ILogger _logger;
    private readonly int _pingIntervalMs;
    private readonly int _sampleWindowSize;
    private bool _disposed;
    private int _checkRunning; // reentrancy guard: skip timer tick if prior async check still in flight
    
    public override string ComponentName => "ConnectionQualityMonitor";
    
    public event EventHandler<QualityChangedEventArgs>? QualityChanged;
    public event EventHandler<LatencyAlertEventArgs>? LatencyAlert;
    public event EventHandler<PacketLossAlertEventArgs>? PacketLossAlert;
    
    public ConnectionQualityMonitor(int pingIntervalMs = 5000, int sampleWindowSize = 20)
    {
        _pingIntervalMs = pingIntervalMs;
        _sampleWindowSize = sampleWindowSize;
        _logger = Serilog.Log.ForContext<ConnectionQualityMonitor>();
        
        // The first tick fires one interval after construction and then repeats every interval, so
        // every 5 s with the default of 5000.
        _monitoringTimer = new Timer(OnMonitoringTimer, null, 
            TimeSpan.FromMilliseconds(pingIntervalMs), TimeSpan.FromMilliseconds(pingIntervalMs));
        
        _logger.Information("Connection quality monitor started (interval: {Interval}ms)", pingIntervalMs);
    }

    /// <summary>
    /// Timer callback. Skips the tick while a previous check is still running
    /// (CAS on _checkRunning); SafeRunQualityCheckAsync logs any error and always
    /// clears the flag in a finally block.
    /// </summary>
    private void OnMonitoringTimer(object? state)
    {
        // Ticks that arrive after Dispose has set the flag are dropped before they claim the
        // guard.
        if (_disposed)
        {
            return;
        }
        if (Interlocked.CompareExchange(ref _checkRunning, 1, 0) != 0)
        {
            return; // previous check still in flight — skip this tick instead of overlapping
        }
        // The task is not awaited; SafeRunQualityCheckAsync handles errors and releases the guard
        // itself.
        _ = SafeRunQualityCheckAsync();
    }

    private async Task SafeRunQualityCheckAsync()
    {
        try
        {
            await RunQualityCheckAsync();
        }
        catch (Exception ex)
        {
            _logger.Error(ex, "Error during quality check");
        }
        finally
        {
            // Clearing the flag lets the next timer tick start a new check; if it stayed set,
            // every later tick would be skipped.
            Interlocked.Exchange(ref _checkRunning, 0);
        }
    }
    
    /// <summary>
    /// Register a peer for quality monitoring
    /// </summary>
    public void RegisterPeer(string nodeId, IPAddress virtualIp, string? endpoint = null)
    {
        var metrics = new PeerQualityMetrics(nodeId, virtualIp, endpoint);
        // Registering a node id that already exists replaces both its metrics and its ping
        // statistics, so its history starts again from empty.
        _metrics[nodeId] = metrics;
        _pingStats[nodeId] = new PingStatistics();
        
        _logger.Debug("Registered peer {NodeId} ({VirtualIp}) for quality monitoring", nodeId, virtualIp);
    }
    
    /// <summary>
    /// Unregister a peer
    /// </summary>
    public void UnregisterPeer(string nodeId)
    {
        // TryRemove ignores unknown ids, so unregistering a peer twice has no further effect.
        _metrics.TryRemove(nodeId, out _);
        _pingStats.TryRemove(nodeId, out _);
        _logger.Debug("Unregistered peer {NodeId} from quality monitoring", nodeId);
    }
    
    /// <summary>
    /// Update peer endpoint
    /// </summary>
    public void UpdatePeerEndpoint(string nodeId, string endpoint)
    {
        // Endpoint updates for node ids that are not registered are silently dropped.
        if (_metrics.TryGetValue(nodeId, out var metrics))
        {
            metrics.Endpoint = endpoint;
        }
    }
    
    /// <summary>
    /// Record data transfer to a peer
    /// </summary>
    public void RecordDataTransfer(string nodeId, long bytesSent, long bytesReceived, TimeSpan latency)
    {
        // Transfers count only toward a registered peer, and they go into the same metrics object
        // that the ping check updates.
        if (_metrics.TryGetValue(nodeId, out var metrics))
        {
            metrics.RecordTransfer(bytesSent, bytesReceived, latency);
        }
    }
    
    /// <summary>
    /// Get quality metrics for a peer
    /// </summary>
    public PeerQualityMetrics? GetMetrics(string nodeId)
    {
        _metrics.TryGetValue(nodeId, out var metrics);
        return metrics;
    }
    
    /// <summary>
    /// Get all peer metrics
    /// </summary>
    public IReadOnlyDictionary<string, PeerQualityMetrics> GetAllMetrics()
    {
        // Returns the live concurrent dictionary rather than a copy, so the caller's view changes
        // as peers are registered or removed.
        return _metrics;
    }
    
    /// <summary>
    /// Generate quality report
    /// </summary>
    public QualityReport GenerateReport()
    {
        var report = new QualityReport
        {
            GeneratedAt = DateTime.UtcNow,
            TotalPeers = _metrics.Count,
            PeerReports = new List<PeerQualityReport>()
        };
        
        // Enumerating a ConcurrentDictionary takes no lock, so peers added or removed during the
        // loop may or may not appear in the report.
        foreach (var (nodeId, metrics) in _metrics)
        {
            var peerReport = new PeerQualityReport
            {
                NodeId = nodeId,
                VirtualIp = metrics.VirtualIp.ToString(),
                CurrentQuality = metrics.CurrentQuality,
                AverageLatency = metrics.AverageLatency,
                MinLatency = metrics.MinLatency,
                MaxLatency = metrics.MaxLatency,
                PacketLossRate = metrics.PacketLossRate,
                BytesSent = metrics.TotalBytesSent,
                BytesReceived = metrics.TotalBytesReceived,
                ConnectionUptime = metrics.ConnectionUptime,
                LastSeen = metrics.LastSeen
            };
            
            report.PeerReports.Add(peerReport);
        }
        
        // This is a plain mean over peers, not weighted by traffic: peers averaging 20 ms and 100
        // ms give 60 ms. An empty report yields zero instead of calling Average on an empty
        // sequence, which would throw.
        report.AverageNetworkLatency = report.PeerReports.Count > 0
            ? TimeSpan.FromMilliseconds(report.PeerReports.Average(r => r.AverageLatency.TotalMilliseconds))
            : TimeSpan.Zero;
        
        report.AveragePacketLoss = report.PeerReports.Count > 0
            ? report.PeerReports.Average(r => r.PacketLossRate)
            : 0;
        
        return report;
    }
    
    private async Task RunQualityCheckAsync()
    {
        try
        {
            // The Select is lazy; Task.WhenAll enumerates it and starts one check for each node id
            // present at that moment, and all the checks run concurrently.
            var tasks = _metrics.Keys.Select(nodeId => CheckPeerQualityAsync(nodeId));
            await Task.WhenAll(tasks);
        }
        catch (Exception ex)
        {
            _logger.Error(ex, "Error during quality check");
        }
    }
    
    private async Task CheckPeerQualityAsync(string nodeId)
    {
        // A peer unregistered after the key list was taken is skipped here.
        if (!_metrics.TryGetValue(nodeId, out var metrics))
        {
            return;
        }
        
        try
        {
            // Perform ICMP ping to measure latency
            var stopwatch = System.Diagnostics.Stopwatch.StartNew();
            // Latency is the stopwatch time around the whole ping call, not the probe's own
            // round-trip value.
            var pingResult = await PingPeerAsync(metrics.VirtualIp);
            stopwatch.Stop();

            // Update ping statistics
            var stats = _pingStats[nodeId];
            // Fetching stats by indexer just above throws if the peer was unregistered after the
            // lookup at the top of the method; the catch below then logs it at Debug level.
            if (pingResult.Success)
            {
                stats.RecordSuccess(stopwatch.Elapsed);
                metrics.RecordPingSuccess(stopwatch.Elapsed);
            }
            else
            {
                stats.RecordFailure();
                metrics.RecordPingFailure();
            }

            // Calculate new quality
            var oldQuality = metrics.CurrentQuality;
            // Quality is recomputed after every ping, whether it succeeded or failed, and compared
            // with the value captured just before.
            metrics.UpdateQuality();
            
            // Check for quality change
            if (metrics.CurrentQuality != oldQuality)
            {
                _logger.Information(
                    "Peer {NodeId} quality changed: {OldQuality} -> {NewQuality} (Latency: {Latency:F1}ms, Loss: {Loss:P1})",
                    nodeId, oldQuality, metrics.CurrentQuality, 
                    metrics.AverageLatency.TotalMilliseconds, metrics.PacketLossRate);
                
                // Raised once per transition, and only on an actual change, carrying the averages
                // as they stand after this ping.
                QualityChanged?.Invoke(this, new QualityChangedEventArgs(
                    nodeId, oldQuality, metrics.CurrentQuality, 
                    metrics.AverageLatency, metrics.PacketLossRate));
            }
            
            // Check for alerts
            CheckAlerts(nodeId, metrics);
        }
        catch (Exception ex)
        {
            // Failures for one peer are contained here, so they cannot fault Task.WhenAll for the
            // other peers.
            _logger.Debug(ex, "Error checking quality for peer {NodeId}", nodeId);
        }
    }
    
    private async Task<PingResult> PingPeerAsync(IPAddress address)
    {
        try
        {
            // Because of ConfigureAwait(false), the rest of the method may continue on any
            // thread-pool thread.
            var reply = await IcmpEchoProbe.SendAsync(address.ToString(), 2000, 32, null, CancellationToken.None).ConfigureAwait(false);
            return new PingResult
            {
                Success = reply.Success,
                RoundtripTime = reply.Success
                    ? reply.RoundtripTime
                    : -1
            };
        }
        catch
        {
            // Any exception from the probe becomes a failed ping with round-trip -1 instead of
            // propagating.
            return new PingResult { Success = false, RoundtripTime = -1 };
        }
    }
    
    /// <summary>
    /// Alerts repeat on every check while their condition holds, not only on transitions: a peer
    /// averaging 250 ms at Poor quality raises LatencyAlert on each tick. The &gt;= Poor test uses
    /// the enum's numeric order, so it also fires for any member valued above Poor.
    /// </summary>
    private void CheckAlerts(string nodeId, PeerQualityMetrics metrics)
    {
        // High latency alert (> 200ms)
        if (metrics.AverageLatency > TimeSpan.FromMilliseconds(200) && 
            metrics.CurrentQuality >= ConnectionQuality.Poor)
        {
            LatencyAlert?.Invoke(this, new LatencyAlertEventArgs(
                nodeId, metrics.AverageLatency, metrics.CurrentQuality));
        }
        
        // High packet loss alert (> 5%)
        if (metrics.PacketLossRate > 0.05 && 
            metrics.CurrentQuality >= ConnectionQuality.Poor)
        {
            // PacketLossRate is compared as a fraction, so 0.05 means 5%; a rate of 0.08 at Poor
            // quality raises this alert.
            PacketLossAlert?.Invoke(this, new PacketLossAlertEventArgs(
                nodeId, metrics.PacketLossRate, metrics.CurrentQuality));
        }
    }
    
    protected override void Dispose(bool disposing)
    {
        if (_disposed)
        {
            return;
        }
        
        if (disposing)
        {
            // Disposing the timer stops new ticks; the _disposed flag set below also makes any
            // tick already queued return early.
            _monitoringTimer?.Dispose();
            _metrics.Clear();
            _pingStats.Clear();
        }
        
        // Set after cleanup, so any later call to Dispose returns immediately.
        _disposed = true;
        base.Dispose(disposing);
    }
}
