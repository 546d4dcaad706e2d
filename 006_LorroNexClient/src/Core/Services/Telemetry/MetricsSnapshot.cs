/*
 * Holds a point-in-time copy of the client's network and process telemetry totals, plus per-path
 * scoring data. Both are plain settable property bags, and two derived values on the snapshot are
 * computed on every read.
 */
using System;
using System.Collections.Concurrent;

namespace LorroNex.Client.Core.Services.Telemetry;

public class MetricsSnapshot
{
    public DateTime Timestamp { get; set; }
    public long TotalBytesSent { get; set; }
    public long TotalBytesReceived { get; set; }
    public long TotalPacketsSent { get; set; }
    public long TotalPacketsReceived { get; set; }
    public long TotalPacketsLost { get; set; }
    public int ActiveConnections { get; set; }
    public int TotalErrors { get; set; }
    public double AverageLatency { get; set; }
    public double AverageQuality { get; set; }
    public long TotalConnectionAttempts { get; set; }
    public long TotalConnectionSuccesses { get; set; }
    public long TotalConnectionFailures { get; set; }
    public long TotalRoutingDecisions { get; set; }
    public long TotalHandshakeAttempts { get; set; }
    public long TotalHandshakeSuccesses { get; set; }
    public long TotalHandshakeFailures { get; set; }
    public long TotalPeersDiscovered { get; set; }
    public double AveragePathScore { get; set; }
    public long MemoryUsageBytes { get; set; }
    public double CpuUsagePercent { get; set; }
    public double UptimeSeconds { get; set; }

    /// <summary>
    /// Adds sent and received bytes and divides by 1024, so 1536 sent plus 512 received gives 2.0.
    /// </summary>
    public double TotalThroughputKbps => (TotalBytesSent + TotalBytesReceived) / 1024.0;
    /// <summary>
    /// The guard tests only received packets, so the rate is 0 whenever nothing has been received.
    /// Otherwise, lost 5 with 60 sent and 40 received gives 5 / 100 * 100 = 5.
    /// </summary>
    public double PacketLossRate => TotalPacketsReceived > 0 
        ? (double)TotalPacketsLost / (TotalPacketsSent + TotalPacketsReceived) * 100 
        : 0;
}

/// <summary>
/// Mutable entry kept per destination and path pair, and updated in place by whoever holds it.
/// </summary>
public class PathMetrics
{
    public double Score { get; set; }
    public DateTime LastUpdated { get; set; }
    public long UsageCount { get; set; }
    public TimeSpan AverageLatency { get; set; }
}
