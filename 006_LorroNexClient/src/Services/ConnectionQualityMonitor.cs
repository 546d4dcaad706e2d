/*
 * Tracks per-node connection health: callers register a node with StartMonitoring, then feed it
 * RTT samples, cumulative byte and packet counters, loss counts and reconnects, and read snapshots
 * through GetMetrics or GetAllMetrics. Each node's mutable fields live in one
 * ConnectionMetricsState, which every recording method locks before changing it, while the
 * concurrent dictionary only guards adding and removing nodes. A timer calls GenerateQualityReport
 * once per interval; it compares each node's current quality with the last reported one and queues
 * QualityDegraded or QualityRecovered events to raise once its loop over the nodes is done.
 * Recording calls for a node that was never started or is already stopped are ignored, and
 * GetMetrics returns null for it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Serilog;

namespace LorroNex.Client.Services;

/// <summary>
/// Monitors connection quality metrics (RTT, jitter, packet loss, bandwidth).
/// </summary>
public class ConnectionQualityMonitor : IConnectionQualityMonitor, IDisposable
{
    /// <summary>
    /// Keyed by node id; each value object also serves as the lock for that node's fields.
    /// </summary>
    private readonly System.Collections.Concurrent.ConcurrentDictionary<string, ConnectionMetricsState> _metrics = new();
    private readonly System.Threading.Timer _reportTimer;
    private readonly TimeSpan _reportInterval;

    /// <summary>
    /// Raised from the timer callback when a node's quality moves from a known value to a higher
    /// enum value, which this class treats as worse. QualityRecovered is raised for a move to a
    /// lower value.
    /// </summary>
    public event EventHandler<ConnectionQualityDegradedEventArgs>? QualityDegraded;
    public event EventHandler<ConnectionQualityRecoveredEventArgs>? QualityRecovered;

    public ConnectionQualityMonitor(TimeSpan? reportInterval = null)
    {
        // Defaults to 30 seconds. The timer first fires one interval after construction and then
        // repeats on a thread-pool thread, so handlers of both events run there.
        _reportInterval = reportInterval ?? TimeSpan.FromSeconds(30);
        _reportTimer = new System.Threading.Timer(
            GenerateQualityReport,
            null,
            _reportInterval,
            _reportInterval);
    }

    public void StartMonitoring(string nodeId, DateTime connectedAt)
    {
        // Replaces any existing state for the same node, so restarting resets counters, EWMA and
        // the reported quality. This overload leaves the endpoint unset and the address family at
        // its enum default.
        var state = new ConnectionMetricsState
        {
            NodeId = nodeId,
            ConnectedAt = connectedAt,
            LastRttMeasurements = new Queue<TimeSpan>(),
            LastReportedQuality = ConnectionQuality.Unknown
        };

        _metrics[nodeId] = state;
        Log.Information("Started quality monitoring for node {NodeId}", nodeId);
    }

    /// <summary>
    /// Starts monitoring and records the initial connection endpoint for address-family
    /// tracking.
    /// </summary>
    public void StartMonitoring(string nodeId, DateTime connectedAt, string? endpoint)
    {
        var state = new ConnectionMetricsState
        {
            NodeId = nodeId,
            ConnectedAt = connectedAt,
            LastRttMeasurements = new Queue<TimeSpan>(),
            LastReportedQuality = ConnectionQuality.Unknown,
            CurrentEndpoint = endpoint,
            CurrentAddressFamily = DetectAddressFamily(endpoint)
        };

        _metrics[nodeId] = state;
        Log.Information("Started quality monitoring for node {NodeId} via {Endpoint} ({Family})",
            nodeId, endpoint, state.CurrentAddressFamily);
    }

    /// <summary>
    /// Updates the connection endpoint (e.g. after an IPv6<->IPv4 path switch).
    /// </summary>
    public void UpdateEndpoint(string nodeId, string? endpoint)
    {
        // The family is derived again on every call; a change is only logged and does not reset
        // any metrics.
        if (!_metrics.TryGetValue(nodeId, out var state)) return;
        lock (state)
        {
            var oldFamily = state.CurrentAddressFamily;
            state.CurrentEndpoint = endpoint;
            state.CurrentAddressFamily = DetectAddressFamily(endpoint);
            if (oldFamily != state.CurrentAddressFamily)
            {
                Log.Information("Node {NodeId} switched address family: {OldFamily} -> {NewFamily} (endpoint: {Endpoint})",
                    nodeId, oldFamily, state.CurrentAddressFamily, endpoint);
            }
        }
    }

    /// <summary>
    /// Works on the endpoint text without DNS, so host names give Unknown, as do null or empty
    /// strings. A form starting with '[' takes the text between the brackets. Otherwise everything
    /// before the last colon is the host, or the whole string when there is no colon after position
    /// 0.
    /// </summary>
    private static System.Net.Sockets.AddressFamily DetectAddressFamily(string? endpoint)
    {
        if (string.IsNullOrEmpty(endpoint)) return System.Net.Sockets.AddressFamily.Unknown;
        // "[v6]:port" / "v6" bare -> IPv6
        string hostPart;
        if (endpoint.StartsWith('['))
        {
            var end = endpoint.IndexOf(']');
            // end > 1 requires at least one character between the brackets; otherwise the whole
            // string is handed to IPAddress.TryParse.
            hostPart = end > 1 ? endpoint.Substring(1, end - 1) : endpoint;
        }
        else
        {
            var lastColon = endpoint.LastIndexOf(':');
            hostPart = lastColon > 0 ? endpoint.Substring(0, lastColon) : endpoint;
        }
        if (System.Net.IPAddress.TryParse(hostPart, out var ip)) return ip.AddressFamily;
        return System.Net.Sockets.AddressFamily.Unknown;
    }

    public void StopMonitoring(string nodeId)
    {
        // The summary's average is over the retained raw samples (up to 100), not the EWMA. The
        // state is read after removal without taking its lock.
        if (_metrics.TryRemove(nodeId, out var state))
        {
            Log.Information(
                "Stopped quality monitoring for node {NodeId}. Duration: {Duration}, Avg RTT: {AvgRtt:F1}ms",
                nodeId,
                DateTime.UtcNow - state.ConnectedAt,
                state.LastRttMeasurements.Count > 0 ? state.LastRttMeasurements.Average(r => r.TotalMilliseconds) : 0);
        }
    }

    public void RecordRtt(string nodeId, TimeSpan rtt)
    {
        if (!_metrics.TryGetValue(nodeId, out var state)) return;

        lock (state)
        {
            // Only the newest 100 samples are kept. They feed the standard-deviation jitter
            // fallback and the stop summary.
            state.LastRttMeasurements.Enqueue(rtt);
            while (state.LastRttMeasurements.Count > 100)
                state.LastRttMeasurements.Dequeue();

            state.LastRtt = rtt;
            state.LastMeasuredAt = DateTime.UtcNow;
            // The loss sample passed here is whatever PacketLossRate was last computed, so the
            // loss EWMA only advances when an RTT is recorded.
            state.UpdateEwma(rtt, state.PacketLossRate);
        }
    }

    public void RecordPacketStats(string nodeId, long bytesSent, long bytesReceived, long packetsSent, long packetsReceived)
    {
        if (!_metrics.TryGetValue(nodeId, out var state)) return;

        lock (state)
        {
            var now = DateTime.UtcNow;
            var elapsed = now - state.LastStatsUpdate;

            // Skips a zero or negative interval, such as two calls within one clock tick, which
            // would divide by zero. The previous bandwidth value then stays.
            if (elapsed.TotalSeconds > 0)
            {
                // Arguments are cumulative totals. For example, totals moving from 1000 sent and
                // 500 received to 3000 and 1500 over 2 s give (2000 + 1000) / 2 = 1500 bytes per
                // second.
                var bytesDelta = (bytesSent - state.LastBytesSent) + (bytesReceived - state.LastBytesReceived);
                state.BandwidthBytesPerSecond = (long)(bytesDelta / elapsed.TotalSeconds);
            }

            // The Last* pair holds the same values as the current totals and is the baseline for
            // the next call's delta.
            state.BytesSent = bytesSent;
            state.BytesReceived = bytesReceived;
            state.LastBytesSent = bytesSent;
            state.LastBytesReceived = bytesReceived;
            state.PacketsSent = packetsSent;
            state.PacketsReceived = packetsReceived;
            state.LastStatsUpdate = now;
        }
    }

    public void RecordPacketLoss(string nodeId, int lostPackets)
    {
        if (!_metrics.TryGetValue(nodeId, out var state)) return;

        lock (state)
        {
            // Lost packets accumulate across calls, while the denominator is the latest totals
            // from RecordPacketStats. For example, 5 lost against 60 sent plus 40 received gives
            // 0.05. With no totals yet, the rate keeps its old value.
            state.LostPackets += lostPackets;
            var totalPackets = state.PacketsSent + state.PacketsReceived;
            if (totalPackets > 0)
            {
                state.PacketLossRate = (double)state.LostPackets / totalPackets;
            }
        }
    }

    public void RecordReconnect(string nodeId)
    {
        if (!_metrics.TryGetValue(nodeId, out var state)) return;

        lock (state)
        {
            // Never reset for the life of this state, so once it is nonzero it appears in every
            // degradation reason.
            state.ReconnectCount++;
        }

        Log.Warning("Connection reconnect recorded for node {NodeId}", nodeId);
    }

    public ConnectionQualityMetrics? GetMetrics(string nodeId)
    {
        // Builds a new snapshot under the node's lock, so its fields are consistent with each
        // other.
        if (!_metrics.TryGetValue(nodeId, out var state)) return null;

        lock (state)
        {
            return CreateMetrics(state);
        }
    }

    public IEnumerable<ConnectionQualityMetrics> GetAllMetrics()
    {
        var result = new List<ConnectionQualityMetrics>();

        // Each node is locked separately, so each entry is consistent on its own but the list is
        // not one atomic view across nodes.
        foreach (var kvp in _metrics)
        {
            lock (kvp.Value)
            {
                result.Add(CreateMetrics(kvp.Value));
            }
        }

        return result;
    }

    private ConnectionQualityMetrics CreateMetrics(ConnectionMetricsState state)
    {
        // Each value prefers its EWMA and falls back to the raw figure while the EWMA is zero.
        // Jitter's EWMA stays zero at least until a second RTT sample. Loss's EWMA stays zero
        // until an RTT is recorded after a nonzero loss rate.
        var rtt = state.EwmaRttMs > 0
            ? TimeSpan.FromMilliseconds(state.EwmaRttMs)
            : state.LastRtt;
        var jitter = state.EwmaJitterMs > 0
            ? TimeSpan.FromMilliseconds(state.EwmaJitterMs)
            : CalculateJitter(state.LastRttMeasurements);
        var packetLoss = state.EwmaPacketLoss > 0
            ? state.EwmaPacketLoss
            : state.PacketLossRate;

        return new ConnectionQualityMetrics
        {
            NodeId = state.NodeId,
            Rtt = rtt,
            Jitter = jitter,
            PacketLossRate = packetLoss,
            BandwidthBytesPerSecond = state.BandwidthBytesPerSecond,
            BytesSent = state.BytesSent,
            BytesReceived = state.BytesReceived,
            PacketsSent = state.PacketsSent,
            PacketsReceived = state.PacketsReceived,
            LastMeasuredAt = state.LastMeasuredAt,
            ConnectedAt = state.ConnectedAt,
            ReconnectCount = state.ReconnectCount,
            AddressFamily = state.CurrentAddressFamily.ToString(),
            EwmaRttMs = state.EwmaRttMs,
            EwmaJitterMs = state.EwmaJitterMs,
            EwmaPacketLoss = state.EwmaPacketLoss
        };
    }

    /// <summary>
    /// Population standard deviation of the retained RTTs. For example, 10, 20 and 30 ms average
    /// 20, with variance (100 + 0 + 100) / 3 ≈ 66.7, giving about 8.2 ms. Fewer than two samples
    /// give zero.
    /// </summary>
    private TimeSpan CalculateJitter(Queue<TimeSpan> rttMeasurements)
    {
        if (rttMeasurements.Count < 2)
            return TimeSpan.Zero;

        var measurements = rttMeasurements.ToArray();
        var avg = measurements.Average(r => r.TotalMilliseconds);
        var variance = measurements.Average(r => Math.Pow(r.TotalMilliseconds - avg, 2));

        return TimeSpan.FromMilliseconds(Math.Sqrt(variance));
    }

    /// <summary>
    /// Timer callback. Each node's snapshot, comparison and LastReportedQuality update happen
    /// together under that node's lock, so a concurrent recorder cannot change values between them.
    /// </summary>
    private void GenerateQualityReport(object? state)
    {
        // Holds both degraded and recovered transitions despite its name; the two flags select
        // which event to raise.
        var degradedEvents = new List<(ConnectionQualityMetrics Metrics, ConnectionQuality Previous, ConnectionQuality Current, string? Reason, bool IsDegraded, bool IsImproved)>();

        foreach (var kvp in _metrics)
        {
            var nodeId = kvp.Key;
            var connState = kvp.Value;

            lock (connState)
            {
                var currentMetrics = CreateMetrics(connState);
                var currentQuality = currentMetrics.Quality;

                // 检测质量变化
                if (currentQuality != connState.LastReportedQuality)
                {
                    // A move away from Unknown counts as neither degraded nor improved, so the
                    // first real quality is only stored, with no event.
                    if (IsQualityDegraded(connState.LastReportedQuality, currentQuality))
                    {
                        var reason = GetDegradationReason(currentMetrics);
                        Log.Warning(
                            "Connection quality degraded for {NodeId}: {Previous} -> {Current}. Reason: {Reason}",
                            nodeId,
                            connState.LastReportedQuality,
                            currentQuality,
                            reason);

                        degradedEvents.Add((currentMetrics, connState.LastReportedQuality, currentQuality, reason, true, false));
                    }
                    else if (IsQualityImproved(connState.LastReportedQuality, currentQuality))
                    {
                        Log.Information(
                            "Connection quality recovered for {NodeId}: {Previous} -> {Current}",
                            nodeId,
                            connState.LastReportedQuality,
                            currentQuality);

                        degradedEvents.Add((currentMetrics, connState.LastReportedQuality, currentQuality, null, false, true));
                    }

                    // Updated on any change, including from Unknown, so the next report compares
                    // against the newest quality.
                    connState.LastReportedQuality = currentQuality;
                }

                // 记录详细指标
                if (connState.LastReportedQuality != ConnectionQuality.Unknown)
                {
                    Log.Debug(
                        "Quality metrics for {NodeId}: RTT={Rtt:F1}ms, Loss={Loss:P1}, Quality={Quality}, Family={Family}",
                        nodeId,
                        currentMetrics.Rtt.TotalMilliseconds,
                        currentMetrics.PacketLossRate,
                        currentQuality,
                        connState.CurrentAddressFamily);
                }
            }
        }

        // Fire events outside lock to prevent deadlock
        foreach (var evt in degradedEvents)
        {
            if (evt.IsDegraded)
            {
                // Degraded entries always carry a reason string; the empty fallback only satisfies
                // the nullable tuple field.
                QualityDegraded?.Invoke(this, new ConnectionQualityDegradedEventArgs
                {
                    NodeId = evt.Metrics.NodeId,
                    PreviousQuality = evt.Previous,
                    CurrentQuality = evt.Current,
                    Metrics = evt.Metrics,
                    Reason = evt.Reason ?? string.Empty
                });
            }
            else if (evt.IsImproved)
            {
                QualityRecovered?.Invoke(this, new ConnectionQualityRecoveredEventArgs
                {
                    NodeId = evt.Metrics.NodeId,
                    PreviousQuality = evt.Previous,
                    CurrentQuality = evt.Current,
                    Metrics = evt.Metrics
                });
            }
        }
    }

    /// <summary>
    /// A larger enum value counts as worse. An Unknown previous value never counts as degraded, and
    /// IsQualityImproved applies the same guard.
    /// </summary>
    private bool IsQualityDegraded(ConnectionQuality previous, ConnectionQuality current)
    {
        if (previous == ConnectionQuality.Unknown) return false;
        return current > previous;
    }

    private bool IsQualityImproved(ConnectionQuality previous, ConnectionQuality current)
    {
        if (previous == ConnectionQuality.Unknown) return false;
        return current < previous;
    }

    /// <summary>
    /// Lists each threshold the snapshot exceeds: RTT over 200 ms, loss over 5%, jitter over 100
    /// ms, or any reconnect. For example, 250 ms RTT with 2% loss and no reconnects gives "High RTT
    /// (250ms)". If none apply, the result is "Unknown".
    /// </summary>
    private string GetDegradationReason(ConnectionQualityMetrics metrics)
    {
        var reasons = new List<string>();

        if (metrics.Rtt > TimeSpan.FromMilliseconds(200))
            reasons.Add($"High RTT ({metrics.Rtt.TotalMilliseconds:F0}ms)");

        if (metrics.PacketLossRate > 0.05)
            reasons.Add($"High packet loss ({metrics.PacketLossRate:P1})");

        if (metrics.Jitter > TimeSpan.FromMilliseconds(100))
            reasons.Add($"High jitter ({metrics.Jitter.TotalMilliseconds:F0}ms)");

        if (metrics.ReconnectCount > 0)
            reasons.Add($"Reconnects ({metrics.ReconnectCount})");

        return reasons.Count > 0 ? string.Join(", ", reasons) : "Unknown";
    }

    /// <summary>
    /// Stops the timer and then drops all node state. Recording calls made after this find no node
    /// and do nothing.
    /// </summary>
    public void Dispose()
    {
        _reportTimer?.Dispose();
        _metrics.Clear();
    }

    /// <summary>
    /// Per-node state. Once it is stored in the dictionary, every access except the stop summary
    /// happens under a lock on this instance.
    /// </summary>
    private class ConnectionMetricsState
    {
        public string NodeId { get; set; } = string.Empty;
        public DateTime ConnectedAt { get; set; }
        public TimeSpan LastRtt { get; set; }
        public DateTime LastMeasuredAt { get; set; }
        public Queue<TimeSpan> LastRttMeasurements { get; set; } = new();
        public long BytesSent { get; set; }
        public long BytesReceived { get; set; }
        public long LastBytesSent { get; set; }
        public long LastBytesReceived { get; set; }
        public long PacketsSent { get; set; }
        public long PacketsReceived { get; set; }
        public DateTime LastStatsUpdate { get; set; }
        public long BandwidthBytesPerSecond { get; set; }
        public int LostPackets { get; set; }
        public double PacketLossRate { get; set; }
        public int ReconnectCount { get; set; }
        public ConnectionQuality LastReportedQuality { get; set; }

        // Address-family tracking for per-path metrics
        public string? CurrentEndpoint { get; set; }
        public System.Net.Sockets.AddressFamily CurrentAddressFamily { get; set; }

        // EWMA state for smoothed metrics
        private double _ewmaRttMs;
        private double _ewmaJitterMs;
        private double _ewmaPacketLoss;
        /// <summary>
        /// False until the first UpdateEwma call, which seeds the averages instead of blending
        /// them.
        /// </summary>
        private bool _ewmaInitialized;

        // EWMA smoothing factor: alpha = 0.2 (recent samples weighted more)
        private const double RttEwmaAlpha = 0.2;
        private const double JitterEwmaAlpha = 0.2;
        /// <summary>
        /// Loss is smoothed more slowly than RTT and jitter: each new loss sample gets a tenth of
        /// the weight.
        /// </summary>
        private const double PacketLossEwmaAlpha = 0.1;

        public void UpdateEwma(TimeSpan rtt, double packetLoss)
        {
            if (!_ewmaInitialized)
            {
                _ewmaRttMs = rtt.TotalMilliseconds;
                _ewmaJitterMs = 0;
                _ewmaPacketLoss = packetLoss;
                _ewmaInitialized = true;
                return;
            }

            // With alpha 0.2, an EWMA of 100 ms and a 150 ms sample give 0.2 × 150 + 0.8 × 100 =
            // 110 ms. The jitter sample is then |150 − 110| = 40 ms, measured against the already
            // updated average.
            var rttMs = rtt.TotalMilliseconds;

            // EWMA: ewma = alpha * newSample + (1 - alpha) * ewma
            _ewmaRttMs = RttEwmaAlpha * rttMs + (1 - RttEwmaAlpha) * _ewmaRttMs;

            // Jitter = |newRtt - ewmaRtt|, smoothed via EWMA
            var jitterSample = Math.Abs(rttMs - _ewmaRttMs);
            _ewmaJitterMs = JitterEwmaAlpha * jitterSample + (1 - JitterEwmaAlpha) * _ewmaJitterMs;

            _ewmaPacketLoss = PacketLossEwmaAlpha * packetLoss + (1 - PacketLossEwmaAlpha) * _ewmaPacketLoss;
        }

        // Exposed for metric snapshot
        public double EwmaRttMs => _ewmaRttMs;
        public double EwmaJitterMs => _ewmaJitterMs;
        public double EwmaPacketLoss => _ewmaPacketLoss;
    }
}
