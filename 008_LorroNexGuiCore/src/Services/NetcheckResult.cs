using System.Text.Json.Serialization;

namespace LorroNex.Gui.Core.Services;

/// <summary>
/// 静态网络能力检查结果，不连接控制服务，适合在客户端启动早期做环境诊断。
/// </summary>
public class NetcheckResult
{
    /// <summary>UDP/NAT 探测结果。</summary>
    public required NetcheckNatInfo Nat { get; set; }
    /// <summary>DERP 中继探测结果；未请求或不可用时可为空。</summary>
    public required NetcheckDerpInfo? Derp { get; set; }
    /// <summary>因环境、权限或探测条件无法执行的检查项说明。</summary>
    public List<string> Hints { get; set; } = [];
    /// <summary>本次检查生成时间（UTC）。</summary>
    public required DateTime GeneratedAt { get; set; }
    /// <summary>对等节点连接状态汇总。</summary>
    public NetcheckSummary Summary { get; set; } = new();
    /// <summary>各对等节点连接状态。</summary>
    public List<NetcheckPeerInfo> Peers { get; set; } = [];
}

/// <summary>
/// 对等节点连接状态汇总。
/// </summary>
public class NetcheckSummary
{
    /// <summary>当前已直连的对等节点数量。</summary>
    public int Direct { get; set; }
    /// <summary>当前通过 DERP 中继连接的对等节点数量。</summary>
    public int Relayed { get; set; }
    /// <summary>已配置但当前未发现活动连接的对等节点数量。</summary>
    public int Idle { get; set; }
    /// <summary>已纳入状态统计的对等节点总数。</summary>
    public int Total { get; set; }
}
