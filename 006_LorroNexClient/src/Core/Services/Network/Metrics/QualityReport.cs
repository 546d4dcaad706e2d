namespace LorroNex.Client.Core.Services.Network.Metrics;

/// <summary>
/// 网络质量监控报告。
/// </summary>
public class QualityReport
{
    /// <summary>
    /// 生成时间。
    /// </summary>
    public DateTime GeneratedAt { get; set; }

    /// <summary>
    /// 总节点数。
    /// </summary>
    public int TotalPeers { get; set; }

    /// <summary>
    /// 平均网络延迟。
    /// </summary>
    public TimeSpan AverageNetworkLatency { get; set; }

    /// <summary>
    /// 平均丢包率。
    /// </summary>
    public double AveragePacketLoss { get; set; }

    /// <summary>
    /// 节点质量报告列表。
    /// </summary>
    public List<PeerQualityReport> PeerReports { get; set; } = new();
}
