using System.Net;
using LorroNex.Client.Middleware.Traffic;
using LorroNex.Client.Models;
using WireGuard.NET;

namespace LorroNex.Client.Services;

/// <summary>
/// WireGuard服务接口
/// 负责管理WireGuard虚拟网络接口
/// </summary>
public interface IWireGuardService
{
    /// <summary>
    /// Lets callers react to peers added to an interface without polling GetPeersAsync.
    /// </summary>
    event EventHandler<WireGuardPeerAddedEventArgs>? PeerAdded;

    /// <summary>
    /// STUN servers are set per interface. GetStunPublicEndpoint reads back the public endpoint
    /// they observed for that same interface name, and it can return null when none is known.
    /// </summary>
    void SetStunServers(string interfaceName, IEnumerable<string> servers);

    /// <summary>
    /// 返回 STUN 观察到的本机外网 `IPEndPoint`。
    /// </summary>
    IPEndPoint? GetStunPublicEndpoint(string interfaceName);

    /// <summary>
    /// 检查WireGuard是否可用
    /// </summary>
    Task<bool> IsWireGuardAvailableAsync();

    /// <summary>
    /// 创建虚拟网络接口
    /// </summary>
    Task CreateInterfaceAsync(string interfaceName, WireGuardInterfaceConfig config);

    /// <summary>
    /// 删除虚拟网络接口
    /// </summary>
    Task DeleteInterfaceAsync(string interfaceName);

    /// <summary>
    /// 检查接口是否存在
    /// </summary>
    Task<bool> InterfaceExistsAsync(string interfaceName);

    /// <summary>
    /// 添加或更新对等节点
    /// </summary>
    Task AddPeerAsync(string interfaceName, WireGuardPeer peer);

    /// <summary>
    /// 移除对等节点
    /// </summary>
    Task RemovePeerAsync(string interfaceName, string publicKey);

    /// <summary>
    /// 更新对等节点
    /// </summary>
    Task UpdatePeerAsync(string interfaceName, WireGuardPeer peer);

    /// <summary>
    /// 获取接口中的所有对等节点
    /// </summary>
    Task<List<WireGuardPeer>> GetPeersAsync(string interfaceName);

    /// <summary>
    /// 获取接口状态
    /// </summary>
    Task<WireGuardInterfaceStatus> GetInterfaceStatusAsync(string interfaceName);

    /// <summary>
    /// 启动接口
    /// </summary>
    Task SetInterfaceUpAsync(string interfaceName);

    /// <summary>
    /// 关闭接口
    /// </summary>
    Task SetInterfaceDownAsync(string interfaceName);

    /// <summary>
    /// 生成接口的 wg-quick 配置文件
    /// </summary>
    Task<string> GenerateConfigAsync(string interfaceName, WireGuardInterfaceConfig config);

    // ========== DERP集成方法 ==========

    /// <summary>
    /// 设置DERP数据包处理器
    /// WireGuard通过此处理器将需要DERP中继的数据包发送出去
    /// </summary>
    /// <param name="interfaceName">接口名称</param>
    /// <param name="handler">数据包处理器</param>
    void SetDerpPacketHandler(string interfaceName, Action<string, byte[], byte[]> handler);

    /// <summary>
    /// 注入从DERP收到的数据包到WireGuard
    /// </summary>
    /// <param name="interfaceName">接口名称</param>
    /// <param name="peerPublicKey">来源对等节点公钥</param>
    /// <param name="packet">数据包</param>
    void InjectDerpPacket(string interfaceName, string peerPublicKey, byte[] packet);

    // ========== TCP集成方法 ==========

    /// <summary>
    /// 设置TCP数据包处理器
    /// WireGuard通过此处理器将需要TCP中继的数据包发送出去
    /// </summary>
    void SetTcpPacketHandler(string interfaceName, Action<string, byte[], byte[]> handler);

    /// <summary>
    /// 注入从TCP收到的数据包到WireGuard
    /// </summary>
    void InjectTcpPacket(string interfaceName, string peerPublicKey, byte[] packet);

    // ========== WebSocket 集成方法 ==========

    /// <summary>
    /// 设置 WebSocket 中继数据包处理器
    /// WireGuard 通过此处理器将需要 WS 中继的数据包发送出去
    /// </summary>
    void SetWebSocketPacketHandler(string interfaceName, Action<string, byte[], byte[]> handler);

    /// <summary>
    /// 注入从 WebSocket 收到的数据包到 WireGuard
    /// </summary>
    void InjectWebSocketPacket(string interfaceName, string peerPublicKey, byte[] packet);

    // 启用/关闭数据压缩
    void EnablePacketCompression(string interfaceName, bool enabled);

    /// <summary>
    /// Per-interface form of the peer transport mode and path score.
    /// INetworkManager.GetPeerTransportStatus returns the same type keyed by public key alone.
    /// </summary>
    PeerTransportStatus GetPeerTransportStatus(string interfaceName, string publicKey);

    /// <summary>
    /// Clears direct-path probe state for all peers on the interface, so later probing starts over
    /// instead of trusting results that may be stale, such as after a network change.
    /// </summary>
    void ResetDirectPathProbeStates(string interfaceName);

    /// <summary>设置流量统计中间件</summary>
    void SetTrafficMiddleware(ITrafficStatisticsMiddleware middleware);

    /// <summary>设置流量规则引擎（用于服务端策略下发）</summary>
    void SetTrafficRuleEngine(ITrafficRuleEngine engine);

    /// <summary>启动流量统计轮询</summary>
    void StartTrafficPolling(string interfaceName, int intervalSeconds = 5);

    /// <summary>停止流量统计轮询</summary>
    void StopTrafficPolling();

    /// <summary>获取 WireGuardDevice 实例（供外部共享 UDP 等资源）</summary>
    WireGuardDevice? GetDevice(string interfaceName);

    /// <summary>
    /// 获取实际使用的接口名称
    /// 若未发生改名则返回原始名称。
    /// </summary>
    Task<string> GetActualInterfaceNameAsync(string interfaceName);
}
