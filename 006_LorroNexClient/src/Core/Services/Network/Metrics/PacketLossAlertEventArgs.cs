using LorroNex.Client.Core.Services.Network.Connection;

namespace LorroNex.Client.Core.Services.Network.Metrics;

/// <summary>
/// 丢包率告警事件参数。
/// </summary>
public class PacketLossAlertEventArgs : EventArgs
{
    /// <summary>
    /// 节点 ID。
    /// </summary>
    public string NodeId { get; }

    /// <summary>
    /// 当前丢包率。
    /// </summary>
    public double PacketLossRate { get; }

    /// <summary>
    /// 连接质量。
    /// </summary>
    public ConnectionQuality Quality { get; }

    /// <summary>
    /// 初始化 PacketLossAlertEventArgs 类的新实例。
    /// </summary>
    /// <param name="nodeId">节点 ID。</param>
    /// <param name="packetLossRate">丢包率。</param>
    /// <param name="quality">连接质量。</param>
    public PacketLossAlertEventArgs(string nodeId, double packetLossRate, ConnectionQuality quality)
    {
        // The rate is stored unchanged with no range check; elsewhere in these metrics loss is a
        // fraction from 0 to 1, so 0.05 means 5%.
        NodeId = nodeId;
        PacketLossRate = packetLossRate;
        Quality = quality;
    }
}
