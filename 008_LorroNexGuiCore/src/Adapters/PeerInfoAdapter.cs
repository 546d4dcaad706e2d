using LorroNex.Gui.Core.Services;

namespace LorroNex.Gui.Core.Adapters;

/// <summary>
/// 将 PeersViewModel 产生的 <see cref="LorroNex.Gui.Core.Models.PeerInfo"/>
/// 转换为节点管理页使用的 <see cref="LorroNex.Gui.Core.Models.NodeInfo"/>。
/// 方向： PeerInfo（Peers 页拿到的原始数据）→ NodeInfo（节点管理页更新的 UI 模型）。
/// </summary>
public static class PeerInfoAdapter
{
    /// <summary>
    /// A null peer yields an empty NodeInfo instead of throwing. Most strings are coalesced to
    /// empty, but VirtualIpv6, OsName, Platform, ClientVersion and Endpoint may stay null.
    /// </summary>
    public static LorroNex.Gui.Core.Models.NodeInfo ToNodeInfo(LorroNex.Gui.Core.Models.PeerInfo peer)
    {
        if (peer == null)
        {
            return new LorroNex.Gui.Core.Models.NodeInfo();
        }

        // A default LastHandshake becomes null LastSeen. An empty RouteMode falls back to
        // ConnectionMode, then "unknown". AllowedIps gets its own list, so edits to the node don't
        // reach the peer. "DERP" in any case sets IsDerpRelay.
        return new LorroNex.Gui.Core.Models.NodeInfo
        {
            NodeId = peer.NodeId ?? string.Empty,
            Hostname = peer.Hostname ?? string.Empty,
            VirtualIp = peer.VirtualIp ?? string.Empty,
            VirtualIpv6 = peer.VirtualIpv6,
            PublicKey = peer.PublicKey ?? string.Empty,
            IsOnline = peer.IsOnline,

            // PeerInfo 与 NodeInfo 的一对一映射
            IsExitNode = peer.IsExitNode,
            // PeerInfo 目前未包含 Subnet Router 标志
            IsSubnetRouter = false,

            // 流量与最近握手时间（直接透传 PeerInfo）
            BytesSent = peer.BytesSent,
            BytesReceived = peer.BytesReceived,
            LastSeen = peer.LastHandshake == default(System.DateTime) ? (System.DateTime?)null : peer.LastHandshake,

            // 上报的系统与客户端环境信息
            OsName = peer.OsName,
            OsVersion = null,
            Platform = peer.Platform,
            ClientVersion = peer.ClientVersion,

            // 连接模式 → UI 模型中的 ConnectionMode / RouteMode
            ConnectionMode = peer.ConnectionMode ?? "unknown",
            RouteMode = string.IsNullOrEmpty(peer.RouteMode) ? (peer.ConnectionMode ?? "unknown") : peer.RouteMode!,

            // 仅使用透传的延迟
            LatencyMs = peer.LatencyMs,
            Endpoint = peer.Endpoint,

            // AllowedIps 列表一对一拷贝
            AllowedIps = peer.AllowedIps != null ? new System.Collections.Generic.List<string>(peer.AllowedIps) : new System.Collections.Generic.List<string>(),

            // DERP Relay：peer 返回 IsDerpRelay=true 或 connectionMode==derp
            IsDerpRelay = peer.IsDerpRelay || string.Equals(peer.ConnectionMode, "derp", System.StringComparison.OrdinalIgnoreCase),
        };
    }
}
