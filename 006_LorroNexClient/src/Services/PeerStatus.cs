using System;

namespace LorroNex.Client.Services;

/// <summary>
/// 对等节点状态
/// </summary>
public class PeerStatus
{
    /// <summary>
    /// 是否已连接
    /// </summary>
    public bool IsConnected { get; set; }

    /// <summary>
    /// 是否具备中继能力
    /// </summary>
    public bool CanRelay { get; set; }

    /// <summary>
    /// 连接模式
    /// </summary>
    public ConnectionMode ConnectionMode { get; set; }

    /// <summary>
    /// 最后一次连接时间
    /// </summary>
    public DateTime? LastConnectedAt { get; set; }

    /// <summary>
    /// 最后一次延迟（毫秒）
    /// </summary>
    public int LatencyMs { get; set; }
}
