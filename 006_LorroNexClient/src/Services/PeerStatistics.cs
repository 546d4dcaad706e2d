/*
 * Plain counters for one peer node: attempt, success and failure counts, latency, loss rate and
 * byte totals. Nothing here keeps them consistent with each other.
 */
namespace LorroNex.Client.Services;

/// <summary>
/// 对等节点统计信息
/// </summary>
public class PeerStatistics
{
    public string NodeId { get; set; } = string.Empty;
    public double ConnectionQuality { get; set; }
    public int TotalConnectionAttempts { get; set; }
    public int SuccessfulConnections { get; set; }
    public int FailedConnections { get; set; }
    public double AverageLatency { get; set; }
    public double PacketLossRate { get; set; }
    public long BytesSent { get; set; }
    public long BytesReceived { get; set; }
}
