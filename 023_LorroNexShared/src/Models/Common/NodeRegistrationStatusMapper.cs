using ProtoStatus = LorroNex.Coordination.V1.NodeStatus;

namespace LorroNex.Shared.Models.Common;

/// <summary>
/// 与控制平面 .proto 的 <c>NodeStatus</c> 以及协调服务 <c>GetNode</c> 返回的 status 文本互转。
/// 同一枚 wire 值在「未在 VCP 注册」与「注册了但已离线的在线态位」上不等价，必须由应用层决定 GetNode 是否存在。
/// </summary>
public static class NodeRegistrationStatusMapper
{
    /// <summary>
    /// RegisterNode 返回的 NodeStatus 映射：
    /// <list type="bullet">
    /// <item><description>NODE_STATUS_PENDING / PENDING → <see cref="NodeRegistrationStatus.Pending"/></description></item>
    /// <item><description>NODE_STATUS_AUTHORIZED → <see cref="NodeRegistrationStatus.Authorized"/></description></item>
    /// <item><description>NODE_STATUS_ONLINE / OFFLINE → <see cref="NodeRegistrationStatus.Authorized"/>（已在 VCP 授权，设备侧此时不应阻塞业务）</description></item>
    /// <item><description>NODE_STATUS_REJECTED → <see cref="NodeRegistrationStatus.Rejected"/></description></item>
    /// <item><description>NODE_STATUS_UNSPECIFIED 或其它未知值 → NotRegistered</description></item>
    /// </list>
    /// </summary>
    public static NodeRegistrationStatus FromProto(ProtoStatus s)
    {
        // Online and Offline both collapse to Authorized, so this mapping loses information and
        // ToProto never gives them back. Unspecified and any unnamed number fall to NotRegistered.
        return s switch
        {
            ProtoStatus.Pending => NodeRegistrationStatus.Pending,
            ProtoStatus.Authorized => NodeRegistrationStatus.Authorized,
            ProtoStatus.Online => NodeRegistrationStatus.Authorized,
            ProtoStatus.Rejected => NodeRegistrationStatus.Rejected,
            ProtoStatus.Offline => NodeRegistrationStatus.Authorized,
            _ => NodeRegistrationStatus.NotRegistered
        };
    }

    /// <summary>
    /// 本地决策 → proto（极少使用）。**已在线**在 proto 上应用 <c>NODE_STATUS_ONLINE</c>，不能与 AUTHORIZED 划等号。
    /// </summary>
    public static ProtoStatus ToProto(NodeRegistrationStatus s)
    {
        // NotRegistered and any undefined value go to Unspecified, which FromProto reads back as
        // NotRegistered. Authorized always becomes AUTHORIZED, never ONLINE.
        return s switch
        {
            NodeRegistrationStatus.Pending => ProtoStatus.Pending,
            NodeRegistrationStatus.Authorized => ProtoStatus.Authorized,
            NodeRegistrationStatus.Rejected => ProtoStatus.Rejected,
            _ => ProtoStatus.Unspecified
        };
    }

    /// <summary>
    /// 内核 (kernel) / 外层 JSON 中的 <c>status</c> 字段：<c>pending</c>、<c>authorized</c>、<c>rejected</c>。
    /// <c>authorized</c> 映射到领域 <see cref="NodeRegistrationStatus.Authorized"/>；<c>online/offline</c> 为遗留/网关语义，映射 <see cref="NodeRegistrationStatus.Authorized"/>（**不**等同于已 GetNode 存在/授权可连 Derp）。
    /// </summary>
    public static NodeRegistrationStatus FromDomainString(string? status)
    {
        // Null, empty or whitespace-only text means NotRegistered. Matching is ordinal and
        // case-insensitive, but the text is not trimmed, so " pending" falls through to
        // NotRegistered.
        if (string.IsNullOrWhiteSpace(status)) return NodeRegistrationStatus.NotRegistered;
        if (string.Equals(status, "pending", StringComparison.OrdinalIgnoreCase)) return NodeRegistrationStatus.Pending;
        if (string.Equals(status, "authorized", StringComparison.OrdinalIgnoreCase)) return NodeRegistrationStatus.Authorized;
        if (string.Equals(status, "online", StringComparison.OrdinalIgnoreCase)) return NodeRegistrationStatus.Authorized;
        if (string.Equals(status, "offline", StringComparison.OrdinalIgnoreCase)) return NodeRegistrationStatus.Authorized;
        if (string.Equals(status, "rejected", StringComparison.OrdinalIgnoreCase)) return NodeRegistrationStatus.Rejected;
        return NodeRegistrationStatus.NotRegistered;
    }

    /// <summary>
    /// 写入 <c>kernel/node_state.json</c> 的领域字符串。
    /// </summary>
    public static string ToDomainString(NodeRegistrationStatus s)
    {
        // NotRegistered is written as an empty string, which FromDomainString reads back as
        // NotRegistered, so all four values round-trip.
        return s switch
        {
            NodeRegistrationStatus.Pending => "pending",
            NodeRegistrationStatus.Authorized => "authorized",
            NodeRegistrationStatus.Rejected => "rejected",
            _ => string.Empty
        };
    }

    /// <summary>
    /// 将 <c>GetNode(...).status</c> 的 PascalCase 文本映射为领域语义（不区分大小写）：
    /// Pending → Pending；Authorized / Approved / Online / Offline → Authorized；Rejected → Rejected；
    /// 其它（含 NotAuthorized）→ NotRegistered。须先判断 GetNode 是否成功且节点存在。
    /// </summary>
    public static NodeRegistrationStatus FromWireString(string? s)
    {
        // Same rules as FromDomainString, plus Approved. NotAuthorized matches nothing and ends as
        // NotRegistered, and surrounding spaces are not trimmed.
        if (string.IsNullOrWhiteSpace(s)) return NodeRegistrationStatus.NotRegistered;
        if (string.Equals(s, "Pending", StringComparison.OrdinalIgnoreCase)) return NodeRegistrationStatus.Pending;
        if (string.Equals(s, "Authorized", StringComparison.OrdinalIgnoreCase)) return NodeRegistrationStatus.Authorized;
        if (string.Equals(s, "Approved", StringComparison.OrdinalIgnoreCase)) return NodeRegistrationStatus.Authorized;
        if (string.Equals(s, "Online", StringComparison.OrdinalIgnoreCase)) return NodeRegistrationStatus.Authorized;
        if (string.Equals(s, "Offline", StringComparison.OrdinalIgnoreCase)) return NodeRegistrationStatus.Authorized;
        if (string.Equals(s, "Rejected", StringComparison.OrdinalIgnoreCase)) return NodeRegistrationStatus.Rejected;
        // NotAuthorized 及其它未知值
        return NodeRegistrationStatus.NotRegistered;
    }

    /// <summary>
    /// 把领域语义写回 <c>GetNode</c> 的文本 PascalCase，用于调试/测试组合用例，不是设备侧摘要。
    /// </summary>
    public static string ToWireString(NodeRegistrationStatus s)
    {
        return s switch
        {
            NodeRegistrationStatus.Pending => "Pending",
            NodeRegistrationStatus.Authorized => "Authorized",
            NodeRegistrationStatus.Rejected => "Rejected",
            _ => "NotRegistered"
        };
    }
}
