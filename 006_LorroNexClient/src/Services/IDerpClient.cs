using LorroNex.Client.Core.Services.NatTraversal;
using LorroNex.Client.Models;
using LorroNex.Client.Services.Derp;

namespace LorroNex.Client.Services;

/// <summary>
///     DERP客户端接口
///     DERP (Designated Encrypted Relay for Packets) 是Tailscale的中继协议
/// </summary>
public interface IDerpClient : IAsyncDisposable, IDisposable
{
    /// <summary>
    ///     接收到数据时触发
    /// </summary>
    event EventHandler<DerpMessageEventArgs> MessageReceived;

    /// <summary>
    /// Packet-format counterpart to MessageReceived. It matches SendPacketAsync, which addresses a
    /// peer by public key, where SendAsync takes a target node ID.
    /// </summary>
    event EventHandler<DerpPacketEventArgs> PacketReceived;

    /// <summary>
    ///     连接状态变更时触发
    /// </summary>
    event EventHandler<DerpConnectionChangedEventArgs> ConnectionChanged;

    /// <summary>
    ///     对等节点不可用通知事件 (TCP降级会话清理用)
    ///     DERP服务器检测到对端断开时触发
    /// </summary>
    event EventHandler<DerpPeerGoneEventArgs> PeerGone;

    /// <summary>
    ///     设置节点私钥（用于加密REGISTER响应）
    ///     在ConnectAsync之前调用
    /// </summary>
    /// <param name="nodePrivateKeyBase64">Base64编码的X25519私钥</param>
    void SetNodePrivateKey(string nodePrivateKeyBase64);

    // ========== 连接管理 ==========

    /// <summary>
    ///     连接到DERP服务器
    /// </summary>
    Task ConnectAsync(string nodePublicKey, CancellationToken cancellationToken = default);

    /// <summary>
    ///     断开连接
    /// </summary>
    Task DisconnectAsync();

    /// <summary>
    ///     重连到指定服务器
    /// </summary>
    Task ReconnectToServerAsync(string serverId, CancellationToken cancellationToken = default);

    /// <summary>
    ///     立即触发重连（跳过等待间隔）
    ///     用于网络恢复时快速重连
    /// </summary>
    void ReconnectNow();

    /// <summary>
    ///     强制断开并重新连接 DERP 服务器
    ///     用于网络切换（WiFi/移动数据）等场景
    /// </summary>
    /// <param name="reason">重连原因</param>
    Task ForceReconnectAsync(string reason);

    /// <summary>
    ///     失效延迟缓存，强制所有后台重连选节点重新探测
    ///     用于路由器重启/IP变更等导致缓存过时的场景
    /// </summary>
    void InvalidateLatencyCache();

    // ========== 数据转发 ==========

    /// <summary>
    ///     发送数据到目标节点
    /// </summary>
    Task SendAsync(string targetNodeId, byte[] data, CancellationToken cancellationToken = default);

    /// <summary>
    ///     发送数据包到目标节点（使用纯数据包格式，专为WireGuard设计）
    /// </summary>
    Task SendPacketAsync(string peerPublicKey, byte[] data, CancellationToken cancellationToken = default);

    /// <summary>
    ///     发送 KEEP_ALIVE 到目标节点
    /// </summary>
    Task SendKeepaliveAsync(string targetNodeId, CancellationToken cancellationToken = default);

    // ========== 状态查询 ==========

    /// <summary>
    ///     获取连接状态
    /// </summary>
    DerpConnectionStatus GetStatus();

    /// <summary>
    ///     是否已连接
    /// </summary>
    bool IsConnected { get; }

    /// <summary>
    ///     获取当前连接的DERP服务器
    /// </summary>
    DerpServerInfo GetCurrentServer();

    /// <summary>
    ///     更新 DERP 服务器列表
    /// </summary>
    /// <param name="servers">新的服务器列表</param>
    void UpdateServers(List<DerpServerInfo> servers);

    /// <summary>
    ///     进入/退出省电模式
    ///     省电模式下：不主动检测、不主动重连，DERP保持空闲直到有真实流量
    /// </summary>
    /// <param name="enabled">是否启用省电模式</param>
    void SetPowerSaveMode(bool enabled);

    /// <summary>
    ///     启动后台重连任务（断线自动重连）
    ///     在 DERP 连接断开时自动尝试重连，直到成功
    /// </summary>
    /// <param name="nodePublicKey">节点公钥</param>
    void StartBackgroundReconnect(string nodePublicKey);

    /// <summary>
    ///     启动 DERP 健康监控（主动检测连通性，提前触发 failover）
    ///     在读超时之前就能检测到 TCP 连接已静默死亡
    /// </summary>
    void StartHealthMonitor();

    /// <summary>
    /// Replaces the IDerpServerSelector used when a DERP server must be chosen, as in background
    /// reconnect and health-monitor failover. InvalidateLatencyCache makes those choices probe
    /// again instead of reusing cached latency.
    /// </summary>
    void SetServerSelector(IDerpServerSelector selector);
}
