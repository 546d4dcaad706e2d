/*
 * Holds one connection's latest attempt and success times, latency, quality score, sent and
 * received byte totals, and protocol name, which starts out as "wireguard".
 */
namespace LorroNex.Client.Core.Services.Telemetry;

/// <summary>连接质量与流量指标</summary>
public class ConnectionMetrics
{
    public DateTime LastAttemptTime { get; set; }
    public DateTime? LastSuccessTime { get; set; }
    public double LatencyMs { get; set; }
    public int QualityScore { get; set; }
    public long TotalBytesSent { get; set; }
    public long TotalBytesReceived { get; set; }
    public string Protocol { get; set; } = "wireguard";
}
