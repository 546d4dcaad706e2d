/*
 * Records client networking events in two parallel stores: prometheus-client counters and gauges
 * in a private registry, and plain fields and concurrent dictionaries. Those events are connection
 * attempts and outcomes, traffic, packet loss, handshakes, discovery, routing, errors and process
 * resources. Every Record or Update method writes to both stores. GetSnapshot reads only the plain
 * fields into a MetricsSnapshot, and ExportMetrics renders that snapshot as Prometheus-style text,
 * so the registry is never read back here. An optional timer periodically refreshes the memory and
 * uptime gauges. Dispose stops that timer and empties the per-peer and per-path dictionaries.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Text;
using System.Threading;
using Prometheus.Client;
using Serilog;
using LorroNex.Client.Core.Services.Network;

namespace LorroNex.Client.Core.Services.Telemetry;

/// <summary>
/// Defaults apply only when an instance is passed in. A null configuration starts no timer.
/// </summary>
public class PrometheusMetricsConfiguration
{
    public bool EnablePeriodicSnapshots { get; set; } = true;
    public int SnapshotIntervalSeconds { get; set; } = 60;
}

/// <summary>
/// Counters are raised with Interlocked, while the double and latest-value fields are plain
/// assignments, so concurrent writers leave whichever value was written last.
/// </summary>
public class PrometheusMetricsService : NetworkComponentBase
{
    private readonly ICollectorRegistry _registry;
    private readonly IMetricFactory _metricFactory;
    private readonly ILogger _logger;
    private Timer? _snapshotTimer;
    private bool _disposed;
    /// <summary>
    /// Cumulative byte totals per peer node id, summed across all peers in GetSnapshot.
    /// </summary>
    private readonly ConcurrentDictionary<string, long> _bytesSent = new();
    private readonly ConcurrentDictionary<string, long> _bytesReceived = new();
    /// <summary>
    /// Per-peer state that is created by attempts, successes or quality updates and mutated in
    /// place afterwards. Entries are removed only by Dispose.
    /// </summary>
    private readonly ConcurrentDictionary<string, ConnectionMetrics> _connectionMetrics = new();
    /// <summary>
    /// Keyed by "destination:pathId"; see UpdatePathScore.
    /// </summary>
    private readonly ConcurrentDictionary<string, PathMetrics> _pathMetrics = new();
    /// <summary>
    /// Running totals that mirror the Prometheus counters so GetSnapshot can report them without
    /// reading the registry.
    /// </summary>
    private long _totalConnectionAttempts;
    private long _totalConnectionSuccesses;
    private long _totalConnectionFailures;
    private long _totalRoutingDecisions;
    private long _totalHandshakeAttempts;
    private long _totalHandshakeSuccesses;
    private long _totalHandshakeFailures;
    private long _totalPeersDiscovered;
    private long _totalErrors;
    private long _totalPacketsLost;
    private long _totalPacketsSent;
    private long _totalPacketsReceived;
    /// <summary>
    /// Latest reported values, overwritten by each update rather than averaged.
    /// </summary>
    private double _currentLatencyMs;
    private double _currentQuality;
    private double _currentBandwidthKbps;
    private double _currentJitterMs;
    private double _currentCpuPercent;
    private double _currentUptimeSeconds;
    private long _currentMemoryBytes;
    /// <summary>
    /// The metric handles are assigned in InitializeMetrics from the constructor. Every later use
    /// dereferences them with ! and relies on that having run.
    /// </summary>
    private ICounter? _connectionAttemptsCounter;
    private ICounter? _connectionSuccessCounter;
    private ICounter? _connectionFailureCounter;
    private IGauge? _connectionLatencyGauge;
    private IGauge? _connectionQualityGauge;
    private ICounter? _bytesTransferredCounter;
    private IGauge? _activeConnectionsGauge;
    private ICounter? _routingDecisionCounter;
    private IGauge? _pathScoreGauge;
    private ICounter? _errorsCounter;
    private ICounter? _packetsSentCounter;
    private ICounter? _packetsReceivedCounter;
    private ICounter? _packetsLostCounter;
    private IGauge? _bandwidthGauge;
    private IGauge? _jitterGauge;
    private ICounter? _handshakeAttemptsCounter;
    private ICounter? _handshakeSuccessCounter;
    private ICounter? _handshakeFailureCounter;
    private IGauge? _discoveryTimeGauge;
    private ICounter? _peerDiscoveredCounter;
    private IGauge? _memoryUsageGauge;
    private IGauge? _cpuUsageGauge;
    private IGauge? _uptimeGauge;

    public override string ComponentName => "PrometheusMetricsService";

    public PrometheusMetricsService(PrometheusMetricsConfiguration? config = null)
    {
        _logger = Log.ForContext<PrometheusMetricsService>();
        // Each instance gets its own registry, so its metrics are not added to any shared
        // registry.
        _registry = new CollectorRegistry();
        _metricFactory = new MetricFactory(_registry);

        // Must run before the timer starts, because the timer callback dereferences
        // _memoryUsageGauge and _uptimeGauge.
        InitializeMetrics();

        // The == true comparison treats a null config as disabled.
        if (config?.EnablePeriodicSnapshots == true)
        {
            InitializePeriodicSnapshots(config.SnapshotIntervalSeconds);
        }

        _logger.Information("Prometheus metrics service initialized");
    }

    /// <summary>
    /// Creates all metrics without labels, so each one is a single series shared by every peer,
    /// path and component.
    /// </summary>
    private void InitializeMetrics()
    {
        _connectionAttemptsCounter = _metricFactory.CreateCounter(
            "lorronex_connection_attempts_total",
            "Total number of connection attempts");

        _connectionSuccessCounter = _metricFactory.CreateCounter(
            "lorronex_connection_success_total",
            "Total number of successful connections");

        _connectionFailureCounter = _metricFactory.CreateCounter(
            "lorronex_connection_failures_total",
            "Total number of failed connections");

        _connectionLatencyGauge = _metricFactory.CreateGauge(
            "lorronex_connection_latency_ms",
            "Current connection latency in milliseconds");

        _connectionQualityGauge = _metricFactory.CreateGauge(
            "lorronex_connection_quality",
            "Connection quality score (0-4, 4=excellent)");

        _activeConnectionsGauge = _metricFactory.CreateGauge(
            "lorronex_active_connections",
            "Number of currently active connections");

        _bytesTransferredCounter = _metricFactory.CreateCounter(
            "lorronex_bytes_transferred_total",
            "Total bytes transferred");

        _packetsSentCounter = _metricFactory.CreateCounter(
            "lorronex_packets_sent_total",
            "Total packets sent");

        _packetsReceivedCounter = _metricFactory.CreateCounter(
            "lorronex_packets_received_total",
            "Total packets received");

        _packetsLostCounter = _metricFactory.CreateCounter(
            "lorronex_packets_lost_total",
            "Total packets lost");

        _bandwidthGauge = _metricFactory.CreateGauge(
            "lorronex_bandwidth_kbps",
            "Current bandwidth in kbps");

        _jitterGauge = _metricFactory.CreateGauge(
            "lorronex_jitter_ms",
            "Current jitter in milliseconds");

        _routingDecisionCounter = _metricFactory.CreateCounter(
            "lorronex_routing_decisions_total",
            "Total number of routing decisions");

        _pathScoreGauge = _metricFactory.CreateGauge(
            "lorronex_path_score",
            "Current path quality score");

        _handshakeAttemptsCounter = _metricFactory.CreateCounter(
            "lorronex_handshake_attempts_total",
            "Total number of handshake attempts");

        _handshakeSuccessCounter = _metricFactory.CreateCounter(
            "lorronex_handshake_success_total",
            "Total number of successful handshakes");

        _handshakeFailureCounter = _metricFactory.CreateCounter(
            "lorronex_handshake_failures_total",
            "Total number of failed handshakes");

        _discoveryTimeGauge = _metricFactory.CreateGauge(
            "lorronex_discovery_time_ms",
            "Time taken for peer discovery in milliseconds");

        _peerDiscoveredCounter = _metricFactory.CreateCounter(
            "lorronex_peers_discovered_total",
            "Total number of peers discovered");

        _memoryUsageGauge = _metricFactory.CreateGauge(
            "lorronex_memory_usage_bytes",
            "Current memory usage in bytes");

        _cpuUsageGauge = _metricFactory.CreateGauge(
            "lorronex_cpu_usage_percent",
            "Current CPU usage percentage");

        _uptimeGauge = _metricFactory.CreateGauge(
            "lorronex_uptime_seconds",
            "Total uptime in seconds");

        _errorsCounter = _metricFactory.CreateCounter(
            "lorronex_errors_total",
            "Total number of errors");
    }

    /// <summary>
    /// The first callback comes one interval after construction and then repeats every interval.
    /// With the default 60, that is at 60 s, 120 s and so on.
    /// </summary>
    private void InitializePeriodicSnapshots(int intervalSeconds)
    {
        _snapshotTimer = new Timer(
            _ => UpdateSnapshot(),
            null,
            TimeSpan.FromSeconds(intervalSeconds),
            TimeSpan.FromSeconds(intervalSeconds));
    }

    /// <summary>
    /// Runs on a thread-pool timer thread, where an unhandled exception would end the process, so
    /// every failure is caught and logged instead.
    /// </summary>
    private void UpdateSnapshot()
    {
        try
        {
            UpdateSystemMetrics();
            _logger.Debug("Periodic metrics snapshot captured");
        }
        catch (Exception ex)
        {
            _logger.Error(ex, "Error in periodic metrics snapshot");
        }
    }

    /// <summary>
    /// Sets only the memory and uptime gauges from the current process. It leaves the CPU gauge and
    /// the _current* fields untouched, so GetSnapshot still uses its own process fallbacks unless
    /// the three-argument overload has supplied values.
    /// </summary>
    private void UpdateSystemMetrics()
    {
        var process = Process.GetCurrentProcess();
        _memoryUsageGauge!.Set(process.WorkingSet64);
        // Converts the process start time to UTC so both sides of the subtraction use the same
        // clock basis.
        _uptimeGauge!.Set((DateTime.UtcNow - process.StartTime.ToUniversalTime()).TotalSeconds);
    }

    /// <summary>
    /// Counts the attempt and stamps the peer's last attempt time, creating the entry on first
    /// sight. The update delegate mutates the existing object and may run more than once if writers
    /// race.
    /// </summary>
    public void RecordConnectionAttempt(string peerNodeId)
    {
        Interlocked.Increment(ref _totalConnectionAttempts);
        _connectionAttemptsCounter!.Inc();

        _connectionMetrics.AddOrUpdate(peerNodeId,
            _ => new ConnectionMetrics { LastAttemptTime = DateTime.UtcNow },
            (_, existing) =>
            {
                existing.LastAttemptTime = DateTime.UtcNow;
                return existing;
            });
    }

    /// <summary>
    /// Overwrites the global latency, and the peer's latency and protocol, with this connection's
    /// values. It then recounts active peers, because this success can bring the peer into the
    /// five-minute window.
    /// </summary>
    public void RecordConnectionSuccess(string peerNodeId, TimeSpan latency, string protocol = "wireguard")
    {
        Interlocked.Increment(ref _totalConnectionSuccesses);
        _connectionSuccessCounter!.Inc();
        _currentLatencyMs = latency.TotalMilliseconds;
        _connectionLatencyGauge!.Set(latency.TotalMilliseconds);

        _connectionMetrics.AddOrUpdate(peerNodeId,
            _ => new ConnectionMetrics
            {
                LastSuccessTime = DateTime.UtcNow,
                LatencyMs = latency.TotalMilliseconds,
                Protocol = protocol
            },
            (_, existing) =>
            {
                existing.LastSuccessTime = DateTime.UtcNow;
                existing.LatencyMs = latency.TotalMilliseconds;
                existing.Protocol = protocol;
                return existing;
            });

        UpdateActiveConnectionsCount();
    }

    /// <summary>
    /// Leaves the peer's entry unchanged. The recount can still drop peers whose last success has
    /// aged past five minutes since the previous count.
    /// </summary>
    public void RecordConnectionFailure(string peerNodeId, string reason)
    {
        Interlocked.Increment(ref _totalConnectionFailures);
        _connectionFailureCounter!.Inc();
        _logger.Debug("Connection failed to {Peer}: {Reason}", peerNodeId, reason);
        UpdateActiveConnectionsCount();
    }

    /// <summary>
    /// The quality gauge and _currentQuality hold the last score from any peer, while the per-peer
    /// entry keeps that peer's own score.
    /// </summary>
    public void UpdateConnectionQuality(string peerNodeId, int qualityScore)
    {
        _currentQuality = qualityScore;
        _connectionQualityGauge!.Set(qualityScore);
        _connectionMetrics.AddOrUpdate(peerNodeId,
            _ => new ConnectionMetrics { QualityScore = qualityScore },
            (_, existing) =>
            {
                existing.QualityScore = qualityScore;
                return existing;
            });
    }

    /// <summary>
    /// Touches only the global latency; the peer's stored LatencyMs changes only on
    /// RecordConnectionSuccess.
    /// </summary>
    public void UpdateConnectionLatency(string peerNodeId, double latencyMs)
    {
        _currentLatencyMs = latencyMs;
        _connectionLatencyGauge!.Set(latencyMs);
    }

    /// <summary>
    /// A peer counts as active when its last success falls within the past five minutes: one 4
    /// minutes ago counts, one 6 minutes ago does not. The gauge is refreshed only from connection
    /// success and failure calls, so it can lag between them.
    /// </summary>
    private void UpdateActiveConnectionsCount()
    {
        var activeCount = _connectionMetrics.Count(c => 
            c.Value.LastSuccessTime > DateTime.UtcNow.AddMinutes(-5));
        _activeConnectionsGauge!.Set(activeCount);
    }

    /// <summary>
    /// Byte totals accumulate per peer, and the counter is raised by their sum. Packet counts are
    /// added only when positive, so the default 0 arguments leave the packet totals untouched.
    /// </summary>
    public void RecordDataTransfer(string peerNodeId, long bytesSent, long bytesReceived, long packetsSent = 0, long packetsReceived = 0)
    {
        _bytesSent.AddOrUpdate(peerNodeId, bytesSent, (_, existing) => existing + bytesSent);
        _bytesReceived.AddOrUpdate(peerNodeId, bytesReceived, (_, existing) => existing + bytesReceived);

        _bytesTransferredCounter!.Inc(bytesSent + bytesReceived);

        if (packetsSent > 0)
        {
            Interlocked.Add(ref _totalPacketsSent, packetsSent);
            _packetsSentCounter!.Inc(packetsSent);
        }

        if (packetsReceived > 0)
        {
            Interlocked.Add(ref _totalPacketsReceived, packetsReceived);
            _packetsReceivedCounter!.Inc(packetsReceived);
        }
    }

    /// <summary>
    /// Adds to one global total; nothing is kept per peer.
    /// </summary>
    public void RecordPacketLoss(string peerNodeId, long lostPackets)
    {
        Interlocked.Add(ref _totalPacketsLost, lostPackets);
        _packetsLostCounter!.Inc(lostPackets);
    }

    /// <summary>
    /// A single gauge shared by all peers and directions, holding the last value written.
    /// </summary>
    public void UpdateBandwidth(string peerNodeId, double kbps, string direction)
    {
        _currentBandwidthKbps = kbps;
        _bandwidthGauge!.Set(kbps);
    }

    public void UpdateJitter(string peerNodeId, double jitterMs)
    {
        _currentJitterMs = jitterMs;
        _jitterGauge!.Set(jitterMs);
    }

    /// <summary>
    /// Every call adds one to a single total, whatever the path type or outcome.
    /// </summary>
    public void RecordRoutingDecision(string pathType, bool successful)
    {
        Interlocked.Increment(ref _totalRoutingDecisions);
        _routingDecisionCounter!.Inc();
    }

    /// <summary>
    /// Builds the path key from destination and pathId, so "hostA" with "p1" is stored under
    /// "hostA:p1". The gauge shows the last score from any path, while GetSnapshot averages every
    /// stored score.
    /// </summary>
    public void UpdatePathScore(string destination, string pathId, double score)
    {
        _pathScoreGauge!.Set(score);
        _pathMetrics.AddOrUpdate($"{destination}:{pathId}",
            _ => new PathMetrics { Score = score, LastUpdated = DateTime.UtcNow },
            (_, existing) =>
            {
                existing.Score = score;
                existing.LastUpdated = DateTime.UtcNow;
                return existing;
            });
    }

    public void RecordHandshakeAttempt(string peerNodeId, string handshakeType)
    {
        Interlocked.Increment(ref _totalHandshakeAttempts);
        _handshakeAttemptsCounter!.Inc();
    }

    /// <summary>
    /// The duration is only logged; no metric records it.
    /// </summary>
    public void RecordHandshakeSuccess(string peerNodeId, string handshakeType, TimeSpan duration)
    {
        Interlocked.Increment(ref _totalHandshakeSuccesses);
        _handshakeSuccessCounter!.Inc();
        _logger.Debug("Handshake {Type} with {Peer} succeeded in {Duration}ms", 
            handshakeType, peerNodeId, duration.TotalMilliseconds);
    }

    public void RecordHandshakeFailure(string peerNodeId, string handshakeType, string reason)
    {
        Interlocked.Increment(ref _totalHandshakeFailures);
        _handshakeFailureCounter!.Inc();
        _logger.Debug("Handshake {Type} with {Peer} failed: {Reason}", 
            handshakeType, peerNodeId, reason);
    }

    /// <summary>
    /// Adds peersFound to both the total and the counter. The gauge keeps only the latest discovery
    /// duration.
    /// </summary>
    public void RecordDiscoveryCompleted(string discoveryType, int peersFound, TimeSpan duration)
    {
        Interlocked.Add(ref _totalPeersDiscovered, peersFound);
        _discoveryTimeGauge!.Set(duration.TotalMilliseconds);
        _peerDiscoveredCounter!.Inc(peersFound);
        _logger.Debug("Discovery {Type} completed: {Peers} peers found in {Duration}ms",
            discoveryType, peersFound, duration.TotalMilliseconds);
    }

    /// <summary>
    /// Every error is counted, but only errors with details are logged.
    /// </summary>
    public void RecordError(string errorType, string component, string? details = null)
    {
        Interlocked.Increment(ref _totalErrors);
        _errorsCounter!.Inc();
        
        if (details != null)
        {
            _logger.Debug("Error in {Component}: {Type} - {Details}", 
                component, errorType, details);
        }
    }

    /// <summary>
    /// Stores the supplied values that GetSnapshot prefers over its process fallbacks. A later
    /// timer tick overwrites the memory and uptime gauges with process readings but not these
    /// fields, so the gauges and the snapshot can then differ.
    /// </summary>
    public void UpdateSystemMetrics(long memoryBytes, double cpuPercent, double uptimeSeconds)
    {
        _currentMemoryBytes = memoryBytes;
        _currentCpuPercent = cpuPercent;
        _currentUptimeSeconds = uptimeSeconds;
        _memoryUsageGauge!.Set(memoryBytes);
        _cpuUsageGauge!.Set(cpuPercent);
        _uptimeGauge!.Set(uptimeSeconds);
    }

    /// <summary>
    /// Reads each field separately without a common lock, so values in one snapshot may come from
    /// slightly different moments. Active connections use the same five-minute rule as
    /// UpdateActiveConnectionsCount. The path average is 0 with no paths, and scores 0.8 and 0.6
    /// give 0.7. Memory and uptime fall back to the current process while their stored values are
    /// still 0.
    /// </summary>
    public MetricsSnapshot GetSnapshot()
    {
        var process = Process.GetCurrentProcess();
        return new MetricsSnapshot
        {
            Timestamp = DateTime.UtcNow,
            TotalBytesSent = _bytesSent.Values.Sum(),
            TotalBytesReceived = _bytesReceived.Values.Sum(),
            ActiveConnections = _connectionMetrics.Count(c => 
                c.Value.LastSuccessTime > DateTime.UtcNow.AddMinutes(-5)),
            TotalErrors = (int)Interlocked.Read(ref _totalErrors),
            TotalPacketsSent = Interlocked.Read(ref _totalPacketsSent),
            TotalPacketsReceived = Interlocked.Read(ref _totalPacketsReceived),
            TotalPacketsLost = Interlocked.Read(ref _totalPacketsLost),
            AverageLatency = _currentLatencyMs,
            AverageQuality = _currentQuality,
            TotalConnectionAttempts = Interlocked.Read(ref _totalConnectionAttempts),
            TotalConnectionSuccesses = Interlocked.Read(ref _totalConnectionSuccesses),
            TotalConnectionFailures = Interlocked.Read(ref _totalConnectionFailures),
            TotalRoutingDecisions = Interlocked.Read(ref _totalRoutingDecisions),
            TotalHandshakeAttempts = Interlocked.Read(ref _totalHandshakeAttempts),
            TotalHandshakeSuccesses = Interlocked.Read(ref _totalHandshakeSuccesses),
            TotalHandshakeFailures = Interlocked.Read(ref _totalHandshakeFailures),
            TotalPeersDiscovered = Interlocked.Read(ref _totalPeersDiscovered),
            AveragePathScore = _pathMetrics.Values.Any() 
                ? _pathMetrics.Values.Average(p => p.Score) 
                : 0,
            MemoryUsageBytes = _currentMemoryBytes > 0 ? _currentMemoryBytes : process.WorkingSet64,
            CpuUsagePercent = _currentCpuPercent,
            UptimeSeconds = _currentUptimeSeconds > 0 ? _currentUptimeSeconds : (DateTime.UtcNow - process.StartTime.ToUniversalTime()).TotalSeconds
        };
    }

    /// <summary>
    /// Emits a "# TYPE name kind" line followed by a "name value" line for each metric, taken from
    /// a fresh GetSnapshot rather than the registry. Fractional values go through
    /// FormattableString.Invariant with F2, so 12.3456 is written as 12.35 with a dot separator in
    /// every culture.
    /// </summary>
    public string ExportMetrics()
    {
        var sb = new StringBuilder();
        sb.AppendLine("# LorroNex Metrics");
        sb.AppendLine($"# Generated at {DateTime.UtcNow:O}");
        sb.AppendLine();

        var snapshot = GetSnapshot();

        sb.AppendLine("# TYPE lorronex_connection_attempts_total counter");
        sb.AppendLine($"lorronex_connection_attempts_total {snapshot.TotalConnectionAttempts}");

        sb.AppendLine("# TYPE lorronex_connection_success_total counter");
        sb.AppendLine($"lorronex_connection_success_total {snapshot.TotalConnectionSuccesses}");

        sb.AppendLine("# TYPE lorronex_connection_failures_total counter");
        sb.AppendLine($"lorronex_connection_failures_total {snapshot.TotalConnectionFailures}");

        sb.AppendLine("# TYPE lorronex_bytes_transferred_total counter");
        sb.AppendLine($"lorronex_bytes_transferred_total {snapshot.TotalBytesSent + snapshot.TotalBytesReceived}");

        sb.AppendLine("# TYPE lorronex_packets_sent_total counter");
        sb.AppendLine($"lorronex_packets_sent_total {snapshot.TotalPacketsSent}");

        sb.AppendLine("# TYPE lorronex_packets_received_total counter");
        sb.AppendLine($"lorronex_packets_received_total {snapshot.TotalPacketsReceived}");

        sb.AppendLine("# TYPE lorronex_packets_lost_total counter");
        sb.AppendLine($"lorronex_packets_lost_total {snapshot.TotalPacketsLost}");

        sb.AppendLine("# TYPE lorronex_routing_decisions_total counter");
        sb.AppendLine($"lorronex_routing_decisions_total {snapshot.TotalRoutingDecisions}");

        sb.AppendLine("# TYPE lorronex_handshake_attempts_total counter");
        sb.AppendLine($"lorronex_handshake_attempts_total {snapshot.TotalHandshakeAttempts}");

        sb.AppendLine("# TYPE lorronex_handshake_success_total counter");
        sb.AppendLine($"lorronex_handshake_success_total {snapshot.TotalHandshakeSuccesses}");

        sb.AppendLine("# TYPE lorronex_handshake_failures_total counter");
        sb.AppendLine($"lorronex_handshake_failures_total {snapshot.TotalHandshakeFailures}");

        sb.AppendLine("# TYPE lorronex_peers_discovered_total counter");
        sb.AppendLine($"lorronex_peers_discovered_total {snapshot.TotalPeersDiscovered}");

        sb.AppendLine("# TYPE lorronex_errors_total counter");
        sb.AppendLine($"lorronex_errors_total {snapshot.TotalErrors}");

        sb.AppendLine("# TYPE lorronex_connection_latency_ms gauge");
        sb.AppendLine(FormattableString.Invariant($"lorronex_connection_latency_ms {snapshot.AverageLatency:F2}"));

        sb.AppendLine("# TYPE lorronex_connection_quality gauge");
        sb.AppendLine(FormattableString.Invariant($"lorronex_connection_quality {snapshot.AverageQuality:F2}"));

        sb.AppendLine("# TYPE lorronex_active_connections gauge");
        sb.AppendLine($"lorronex_active_connections {snapshot.ActiveConnections}");

        sb.AppendLine("# TYPE lorronex_path_score gauge");
        sb.AppendLine(FormattableString.Invariant($"lorronex_path_score {snapshot.AveragePathScore:F2}"));

        sb.AppendLine("# TYPE lorronex_memory_usage_bytes gauge");
        sb.AppendLine($"lorronex_memory_usage_bytes {snapshot.MemoryUsageBytes}");

        sb.AppendLine("# TYPE lorronex_cpu_usage_percent gauge");
        sb.AppendLine(FormattableString.Invariant($"lorronex_cpu_usage_percent {snapshot.CpuUsagePercent:F2}"));

        sb.AppendLine("# TYPE lorronex_uptime_seconds gauge");
        sb.AppendLine(FormattableString.Invariant($"lorronex_uptime_seconds {snapshot.UptimeSeconds:F2}"));

        return sb.ToString();
    }

    /// <summary>
    /// Returns the live dictionary, so callers see later additions and in-place changes to its
    /// ConnectionMetrics objects.
    /// </summary>
    public IReadOnlyDictionary<string, ConnectionMetrics> GetConnectionMetrics() => 
        _connectionMetrics;

    /// <summary>
    /// Also a live view; PathMetrics objects are mutated in place by UpdatePathScore.
    /// </summary>
    public IReadOnlyDictionary<string, PathMetrics> GetPathMetrics() => 
        _pathMetrics;

    /// <summary>
    /// The _disposed flag makes repeated calls return early, so the timer disposal, the clearing
    /// and the base call each happen once.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (_disposed) return;

        if (disposing)
        {
            _snapshotTimer?.Dispose();
            _bytesSent.Clear();
            _bytesReceived.Clear();
            _connectionMetrics.Clear();
            _pathMetrics.Clear();
        }

        _disposed = true;
        base.Dispose(disposing);
    }
}
