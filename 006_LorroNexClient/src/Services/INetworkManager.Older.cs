using LorroNex.Client.Models;
using LorroNex.Coordination.V1;

namespace LorroNex.Client.Services;

/// <summary>
/// 网络管理器接口
/// Interface for network management
/// </summary>
public interface INetworkManager
{
    /// <summary>
    /// 创建虚拟接口
    /// </summary>
    /// <param name="virtualIp">虚拟IP地址</param>
    /// <param name="mtu">MTU值</param>
    /// <returns>创建任务</returns>
    Task CreateInterfaceAsync(string virtualIp, int mtu = 1420);

    /// <summary>
    /// 删除虚拟接口
    /// </summary>
    /// <returns>删除任务</returns>
    Task DeleteInterfaceAsync();

    /// <summary>
    /// 添加对等节点
    /// </summary>
    /// <param name="peerInfo">对等节点信息</param>
    /// <returns>添加任务</returns>
    Task AddPeerAsync(PeerInfo peerInfo);

    /// <summary>
    /// 删除对等节点
    /// </summary>
    /// <param name="publicKey">对等节点公钥</param>
    /// <returns>删除任务</returns>
    Task RemovePeerAsync(string publicKey);

    /// <summary>
    /// 更新对等节点
    /// </summary>
    /// <param name="peerInfo">对等节点信息</param>
    /// <returns>更新任务</returns>
    Task UpdatePeerAsync(PeerInfo peerInfo);

    /// <summary>
    /// 获取所有对等节点
    /// </summary>
    /// <returns>对等节点列表</returns>
    Task<List<WireGuardPeer>> GetPeersAsync();

    /// <summary>
    /// 获取接口状态（INetworkManager 接口专用）
    /// </summary>
    /// <returns>接口状态</returns>
    Task<InterfaceStatus> GetInterfaceStatusAsync();

    /// <summary>
    /// 检查虚拟接口是否存在
    /// </summary>
    /// <returns>接口存在时返回 true</returns>
    Task<bool> InterfaceExistsAsync();

    /// <summary>
    /// 设置Magic DNS
    /// </summary>
    /// <param name="enabled">是否启用Magic DNS</param>
    /// <param name="suffix">域名后缀</param>
    /// <returns>设置任务</returns>
    Task SetMagicDnsAsync(bool enabled, string suffix);

    /// <summary>
    /// 处理网络变化
    /// </summary>
    /// <param name="changes">网络变化列表</param>
    /// <returns>处理任务</returns>
    Task HandleNetworkChangesAsync(IEnumerable<NetworkChange> changes);

    /// <summary>
    /// 更新接口的 IPv6 地址（服务器下发 IPv6 后调用）。
    /// 客户端必须拥有该 IPv6 地址，
    /// 否则目标地址为我们的 IPv6 的入站包无法被接收处理。
    /// </summary>
    /// <param name="ipv6Address">IPv6 地址（不含前缀）</param>
    /// <param name="prefixLength">前缀长度（0-128）</param>
    /// <returns>更新任务</returns>
    Task UpdateInterfaceIPv6AddressAsync(string ipv6Address, int prefixLength);

    /// <summary>
    /// 按需确保虚拟地址已配置到 WireGuard 接口上（幂等）。
    /// 如果该地址已在接口上则立即返回，否则将该地址下发到接口。
    /// </summary>
    /// <param name="address">IPv4 或 IPv6 地址（不含前缀）</param>
    /// <param name="prefixLength">前缀长度（v4=32，v6=128）</param>
    /// <returns>True 表示地址已存在或配置成功；False 表示配置失败</returns>
    Task<bool> EnsureInterfaceAddressAsync(string address, int prefixLength);

    /// <summary>
    /// 获取当前接口名称
    /// </summary>
    /// <returns>接口名称，如果未创建则返回null</returns>
    Task<string?> GetCurrentInterfaceNameAsync();

    // NodeId 用于 WebSocket 握手时校验对方身份
    // 通过读取配置中的 Node.NodeId 实现
    string NodeId { get; }
}
