namespace LorroNex.Client.Models;

/// <summary>
/// 节点在客户端的状态（NodeManager.Status）。前六个值与协调协议的 NodeStatus 取值相同
/// （可直接按数值互转）；其后为客户端自身的状态。
/// </summary>
public enum NodeStatus
{
    Unspecified = 0,
    Pending = 1,
    Authorized = 2,
    Rejected = 3,
    Offline = 4,
    Online = 5,

    /// <summary>节点已被管理员禁用（或本机已注销），保持连接等待恢复。</summary>
    Disabled,
    /// <summary>禁用后等待服务端恢复授权。</summary>
    DisabledWaiting,
    /// <summary>已授权且隧道在运行。</summary>
    Active,
    /// <summary>服务端审批通过（与 Authorized 同义的终态）。</summary>
    Approved,
    /// <summary>节点令牌过期且无法刷新。</summary>
    AuthExpired,
    /// <summary>已注册，尚未确认授权。</summary>
    Registered,
    /// <summary>服务端报告节点离线/挂起。</summary>
    Suspended
}

/// <summary>
/// NodeStatus 与协议取值之间的换算。
/// </summary>
public static class NodeStatusExtensions
{
    /// <summary>
    /// 客户端状态 → 协议状态：Active/Approved/Registered 视为 Authorized，DisabledWaiting/Suspended
    /// 视为 Offline（仍在网络中），Disabled/AuthExpired 视为 Unspecified（需要重新注册）。
    /// </summary>
    public static LorroNex.Coordination.V1.NodeStatus ToProto(this NodeStatus status) => status switch
    {
        NodeStatus.Active or NodeStatus.Approved or NodeStatus.Registered => LorroNex.Coordination.V1.NodeStatus.Authorized,
        NodeStatus.DisabledWaiting or NodeStatus.Suspended => LorroNex.Coordination.V1.NodeStatus.Offline,
        NodeStatus.Disabled or NodeStatus.AuthExpired => LorroNex.Coordination.V1.NodeStatus.Unspecified,
        _ => (LorroNex.Coordination.V1.NodeStatus)(int)status
    };
}
