using LorroNex.Client.Core.Services.Network.Connection;

namespace LorroNex.Client.Core.Services.Network.Metrics;

/// <summary>
/// 延迟告警事件参数。
/// </summary>
public class LatencyAlertEventArgs : EventArgs
{
    /// <summary>
    /// 节点 ID。
    /// </summary>
    public string NodeId { get; }

    /// <summary>
    /// 当前延迟。
    /// </summary>
    public TimeSpan Latency { get; }

    /// <summary>
    /// 连接质量。
    /// </summary>
    public ConnectionQuality Quality { get; }

    /// <summary>
    /// 初始化 LatencyAlertEventArgs 类的新实例。
    /// </summary>
    /// <param name="nodeId">节点 ID。</param>
    /// <param name="latency">延迟。</param>
    /// <param name="quality">连接质量。</param>
    public LatencyAlertEventArgs(string nodeId, TimeSpan latency, ConnectionQuality quality)
    {
        // Values are stored as given with no checks; the quality is graded by the caller and is
        // not derived from the latency passed here.
        NodeId = nodeId;
        Latency = latency;
        Quality = quality;
    }
}
