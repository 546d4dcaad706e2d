namespace LorroNex.Client.Core.Services.NatTraversal;

/// <summary>
/// One measurement of a peer path, used by AdaptiveTransport to pick a transport mode.
/// PacketLossRate is a fraction (0.15 = 15%); a negative value means "not measured".
/// </summary>
public class TransportQuality
{
    public double LatencyMs { get; set; }
    public double JitterMs { get; set; }
    public double PacketLossRate { get; set; }
    public double ThroughputMbps { get; set; }
    public int ConsecutiveFailures { get; set; }
    public DateTime MeasuredAt { get; set; } = DateTime.UtcNow;

    /// <summary>
    /// Graded from latency and loss with the tiers PeerQualityMetrics uses (both limits must hold).
    /// </summary>
    public QualityLevel Level
    {
        get
        {
            var loss = PacketLossRate < 0 ? 0 : PacketLossRate;
            if (LatencyMs < 20 && loss == 0) return QualityLevel.Excellent;
            if (LatencyMs < 50 && loss < 0.001) return QualityLevel.Good;
            if (LatencyMs < 100 && loss < 0.01) return QualityLevel.Fair;
            if (LatencyMs < 200 && loss < 0.05) return QualityLevel.Poor;
            return QualityLevel.Critical;
        }
    }
}
