using System;

namespace LorroNex.Client.Services;

/// <summary>
/// 连接质量降级事件参数
/// </summary>
public class ConnectionQualityDegradedEventArgs : EventArgs
{
    /// <summary>
    /// 节点 ID
    /// </summary>
    public string NodeId { get; set; } = string.Empty;

    /// <summary>
    /// 之前的质量等级
    /// </summary>
    public ConnectionQuality PreviousQuality { get; set; }

    /// <summary>
    /// 当前质量等级
    /// </summary>
    public ConnectionQuality CurrentQuality { get; set; }

    /// <summary>
    /// 完整质量指标（供策略引擎分析）
    /// </summary>
    public ConnectionQualityMetrics Metrics { get; set; } = null!;

    /// <summary>
    /// 降级原因
    /// </summary>
    public string Reason { get; set; } = string.Empty;
}
