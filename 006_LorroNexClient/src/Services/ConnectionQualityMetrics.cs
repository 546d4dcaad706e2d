using System;

namespace LorroNex.Client.Services;

/// <summary>
/// Connection quality metrics — RTT, packet loss rate, bandwidth, etc.
/// </summary>
public class ConnectionQualityMetrics
{
    /// <summary>
    /// Node ID
    /// </summary>
    public string NodeId { get; set; } = string.Empty;

    /// <summary>
    /// Last measurement time
    /// </summary>
    public DateTime LastMeasuredAt { get; set; } = DateTime.UtcNow;

    /// <summary>
    /// 协议族标签（如 IPv4 / IPv6）
    /// </summary>
    public string? AddressFamily { get; set; }

    /// <summary>
    /// Round-trip time
    /// </summary>
    public TimeSpan Rtt { get; set; }

    /// <summary>
    /// Jitter
    /// </summary>
    public TimeSpan Jitter { get; set; }

    /// <summary>
    /// Packet loss rate (0.0 - 1.0)
    /// </summary>
    public double PacketLossRate { get; set; }

    /// <summary>
    /// Estimated bandwidth (bytes per second)
    /// </summary>
    public long BandwidthBytesPerSecond { get; set; }

    /// <summary>
    /// Total bytes sent
    /// </summary>
    public long BytesSent { get; set; }

    /// <summary>
    /// Total bytes received
    /// </summary>
    public long BytesReceived { get; set; }

    /// <summary>
    /// Total packets sent
    /// </summary>
    public long PacketsSent { get; set; }

    /// <summary>
    /// Total packets received
    /// </summary>
    public long PacketsReceived { get; set; }

    /// <summary>
    /// Connection established time
    /// </summary>
    public DateTime ConnectedAt { get; set; }

    /// <summary>
    /// Duration of the connection
    /// </summary>
    public TimeSpan ConnectionDuration => DateTime.UtcNow - ConnectedAt;

    /// <summary>
    /// Reconnection count
    /// </summary>
    public int ReconnectCount { get; set; }

    /// <summary>
    /// Overall connection quality rating
    /// </summary>
    public ConnectionQuality Quality => CalculateQuality();

    /// <summary>
    /// Computed quality score (0-100)
    /// </summary>
    public int QualityScore => CalculateQualityScore();

    /// <summary>
    /// EWMA-smoothed RTT in milliseconds
    /// </summary>
    public double EwmaRttMs { get; set; }

    /// <summary>
    /// EWMA-smoothed Jitter in milliseconds
    /// </summary>
    public double EwmaJitterMs { get; set; }

    /// <summary>
    /// EWMA-smoothed packet loss rate
    /// </summary>
    public double EwmaPacketLoss { get; set; }

    private ConnectionQuality CalculateQuality()
    {
        var score = CalculateQualityScore();

        return score switch
        {
            >= 90 => ConnectionQuality.Excellent,
            >= 70 => ConnectionQuality.Good,
            >= 50 => ConnectionQuality.Fair,
            >= 30 => ConnectionQuality.Poor,
            _ => ConnectionQuality.Unavailable
        };
    }

    /// <summary>
    /// The score is recomputed from Rtt, Jitter and PacketLossRate on every read of Quality or
    /// QualityScore. The EWMA properties are not used.
    /// </summary>
    private int CalculateQualityScore()
    {
        // Penalties add up. For example, 250 ms RTT (-25), 10% loss (-5) and 60 ms jitter (-5)
        // give 65, which is Fair. The loss penalty is truncated, so 3% costs 1 point.
        var score = 100;

        // RTT penalty (>100ms starts deducting)
        if (Rtt > TimeSpan.FromMilliseconds(100))
            score -= 10;
        if (Rtt > TimeSpan.FromMilliseconds(200))
            score -= 15;
        if (Rtt > TimeSpan.FromMilliseconds(500))
            score -= 20;

        // Packet loss rate penalty (approx -50 if packet loss is 100%)
        score -= (int)(PacketLossRate * 100 * 0.5);

        // Jitter penalty
        if (Jitter > TimeSpan.FromMilliseconds(50))
            score -= 5;
        if (Jitter > TimeSpan.FromMilliseconds(100))
            score -= 10;

        // The worst case is 45+50+15 = 110 points off, so the score is clamped to 0. A negative
        // loss rate could push it past 100, so it is also clamped there.
        return Math.Max(0, Math.Min(100, score));
    }
}
