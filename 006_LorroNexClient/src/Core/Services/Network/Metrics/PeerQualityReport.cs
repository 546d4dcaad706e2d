using LorroNex.Client.Core.Services.Network.Connection;

namespace LorroNex.Client.Core.Services.Network.Metrics;

/// <summary>
/// 单个节点的质量报告。
/// </summary>
public class PeerQualityReport
{
    /// <summary>
    /// 节点 ID。
    /// </summary>
    public string NodeId { get; set; } = string.Empty;

    /// <summary>
    /// 虚拟 IP 地址。
    /// </summary>
    public string VirtualIp { get; set; } = string.Empty;

    /// <summary>
    /// 当前连接质量。
    /// </summary>
    public ConnectionQuality CurrentQuality { get; set; }

    /// <summary>
    /// 平均延迟时间。
    /// </summary>
    public TimeSpan AverageLatency { get; set; }

    /// <summary>
    /// 最小延迟时间。
    /// </summary>
    public TimeSpan MinLatency { get; set; }

    /// <summary>
    /// 最大延迟时间。
    /// </summary>
    public TimeSpan MaxLatency { get; set; }

    /// <summary>
    /// 丢包率。
    /// </summary>
    public double PacketLossRate { get; set; }

    /// <summary>
    /// 已发送字节数。
    /// </summary>
    public long BytesSent { get; set; }

    /// <summary>
    /// 已接收字节数。
    /// </summary>
    public long BytesReceived { get; set; }

    /// <summary>
    /// 连接运行时间。
    /// </summary>
    public TimeSpan ConnectionUptime { get; set; }

    /// <summary>
    /// 最后一次活跃时间。
    /// </summary>
    public DateTime LastSeen { get; set; }
}
