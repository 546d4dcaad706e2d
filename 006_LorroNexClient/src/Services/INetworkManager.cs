/*
 * Declares the contract for running the client's WireGuard virtual interface. It covers interface
 * lifecycle, peer add/update/remove, status, per-peer transport mode, endpoint quality tracking,
 * endpoint-to-peer lookups and IPv6 address updates. In the shown implementation,
 * CreateInterfaceAsync must come before AddPeerAsync or RemovePeerAsync, which throw otherwise.
 */
using LorroNex.Coordination.V1;

namespace LorroNex.Client.Services;

/// <summary>
/// 网络管理器接口
/// </summary>
public interface INetworkManager
{
    /// <summary>节点 ID</summary>
    string NodeId { get; }

    // ========== 虚拟接口管理 ==========

    /// <summary>创建虚拟接口</summary>
    Task CreateInterfaceAsync(string virtualIp, int mtu = 1420);

    /// <summary>通过虚拟 IP Ping 测试连通性</summary>
    Task<int> PingAsync(string virtualIp);

    /// <summary>删除虚拟接口</summary>
    Task DeleteInterfaceAsync();

    // ========== 对等节点管理 ==========

    /// <summary>添加或更新对等节点</summary>
    Task AddPeerAsync(PeerInfo peerInfo);

    /// <summary>移除对等节点</summary>
    Task RemovePeerAsync(string publicKey);

    /// <summary>更新对等节点</summary>
    Task UpdatePeerAsync(PeerInfo peerInfo);

    // ========== 接口状态 ==========

    /// <summary>获取接口状态</summary>
    Task<InterfaceStatus> GetInterfaceStatusAsync();

    /// <summary>获取接口是否存在</summary>
    Task<bool> InterfaceExistsAsync();

    // ========== 传输状态 ==========

    /// <summary>获取对等节点的传输模式和路径分数</summary>
    PeerTransportStatus GetPeerTransportStatus(string publicKey);

    /// <summary>设置对等节点的传输模式</summary>
    void SetPeerTransportMode(string publicKey, string mode);

    // ========== 端点管理 ==========

    void RecordEndpointSuccess(string endpoint, double rttMs = -1);
    /// <summary>
    /// Each failure lowers the score by 10, or by 20 from the third consecutive failure on; for
    /// example, 75 drops to 65, then 55, then 35. Endpoints without a quality record are ignored.
    /// </summary>
    void RecordEndpointFailure(string endpoint);
    EndpointProbeResult ProbeEndpoint(string publicKey, string endpoint);
    /// <summary>
    /// True after three consecutive failures, or after any failure once the effective score is 50
    /// or below.
    /// </summary>
    bool IsEndpointDegraded(string endpoint);

    // ========== 端口映射 ==========

    bool IsLocalLanEndpoint(string endpoint);
    /// <summary>
    /// A later registration of the same endpoint overwrites its peer; a websocket type also sets
    /// the key GetWebSocketPeerKey returns.
    /// </summary>
    void RegisterTransportEndpoint(string publicKey, string endpoint, string transportType);
    string? LookupPeerByEndpoint(string endpoint);
    /// <summary>
    /// Registered transport endpoints are searched before peer endpoints, with brackets stripped
    /// from the host.
    /// </summary>
    string? LookupPeerByIp(string ip);
    string GetWebSocketPeerKey();

    // ========== IPv6 热管理 ==========

    /// <summary>
    /// 热更新 WireGuard 接口上的 IPv6 地址，不影响 IPv4 和隧道
    /// </summary>
    Task UpdateInterfaceIPv6AddressAsync(string ipv6Address, int prefixLength);

    /// <summary>
    /// 获取当前绑定的 WireGuard 接口名称
    /// </summary>
    Task<string?> GetCurrentInterfaceNameAsync();

    // ========== INetworkManager.Older.cs 中的成员 ==========

    Task<List<LorroNex.Client.Models.WireGuardPeer>> GetPeersAsync();

    Task SetMagicDnsAsync(bool enabled, string suffix);

    /// <summary>
    /// Each change is handled on its own, so one that throws is logged without stopping the rest.
    /// </summary>
    Task HandleNetworkChangesAsync(IEnumerable<NetworkChange> changes);

    Task<bool> EnsureInterfaceAddressAsync(string address, int prefixLength);
}
