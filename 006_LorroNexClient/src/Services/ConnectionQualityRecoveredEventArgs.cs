/*
 * Payload of the monitor's QualityRecovered event: node id, previous and current quality, and the
 * metrics snapshot taken at that report.
 */
using System;

namespace LorroNex.Client.Services;

/// <summary>
/// 连接质量恢复事件参数
/// </summary>
public class ConnectionQualityRecoveredEventArgs : EventArgs
{
    public string NodeId { get; set; } = string.Empty;
    public ConnectionQuality PreviousQuality { get; set; }
    public ConnectionQuality CurrentQuality { get; set; }
    public ConnectionQualityMetrics Metrics { get; set; } = null!;
}
