using LorroNex.Client.Middleware.Traffic;
using LorroNex.Coordination.V1;
using LorroNex.Shared.Models.Common;

namespace LorroNex.Client.Services;

/// <summary>
/// 节点管理器接口
/// </summary>
public interface INodeManager : IAsyncDisposable
{
    // ========== 生命周期 ==========

    /// <summary>启动节点管理器</summary>
    Task StartAsync();

    /// <summary>停止节点管理器</summary>
    Task StopAsync();

    /// <summary>
    /// 注册本节点到协调服务器
    /// </summary>
    /// <param name="controlServerUrl">控制面候选地址；支持逗号/分号/换行分隔的多个地址</param>
    /// <param name="networkId">网络ID（从登录获取）</param>
    /// <param name="networkCode">网络码</param>
    /// <param name="userToken">用户JWT token（从登录获取）</param>
    Task RegisterAsync(string controlServerUrl, string? networkId = null, string? networkCode = null, string? userToken = null);

    /// <summary>
    /// 强制重新注册节点（清除本地身份凭据，让下次注册走全新流程）
    /// 注意：这与单纯的 RegisterAsync 不同，本方法会清除本地身份凭据
    /// </summary>
    Task ForceReRegisterAsync(string controlServerUrl, string? networkId = null, string? networkCode = null, string? userToken = null);

    /// <summary>节点运行状态</summary>
    bool IsRunning { get; }

    /// <summary>WireGuard 隧道是否已成功建立（虚拟接口创建并配置成功）
    /// 与 IsRunning 的区别：IsRunning 只表示节点管理器已启动，
    /// 而 IsWireguardUp 表示本机到其他节点的加密隧道已真正建立。</summary>
    bool IsWireguardUp { get; }

    /// <summary>启动/停止中间状态。用于 UI 在异步操作未完成时防止按钮误点导致重入。
    /// IsStarting=true 表示 StartAsync 正在执行；IsStopping=true 表示 StopAsync 正在执行。</summary>
    bool IsStarting { get; }
    /// <summary>
    /// Read together with IsStarting. While either is true, a Start or Stop is still in flight and
    /// another call would re-enter it.
    /// </summary>
    bool IsStopping { get; }

    /// <summary>用户意图 —— 控制是否允许自动重注册：
    /// true  = 用户最近一次是通过 Start/Register 主动上线 → 允许自动重注册
    /// false = 用户最近一次调用 Stop/Unregister，主动下线，重注册路径必须拒绝</summary>
    bool UserWantsConnected { get; }

    /// <summary>节点是否被管理员手动禁用</summary>
    bool IsNodeDisabled { get; }
    /// <summary>
    /// Reported separately from IsNodeDisabled so the two server-side states can be told apart.
    /// Neither is a local Stop, which UserWantsConnected tracks instead.
    /// </summary>
    bool IsNodeDeleted { get; }

    /// <summary>最近一次失败原因（用户友好描述）。
    /// 返回 null/empty 表示无需通知。</summary>
    string? LastErrorMessage { get; }

    /// <summary>最近一次 WireGuard 接口建立成功的时间（UTC）。</summary>
    DateTime WireguardUpSinceUtc { get; }

    /// <summary>节点注册状态</summary>
    NodeRegistrationStatus RegistrationStatus { get; }

    /// <summary>注册状态变化事件</summary>
    event EventHandler<NodeRegistrationStatus>? RegistrationStatusChanged;

    /// <summary>认证失败事件（如 network_mismatch）</summary>
    event EventHandler<string>? AuthenticationFailed;

    // ========== 网络管理器访问 ==========

    /// <summary>获取网络管理器</summary>
    NetworkManager GetNetworkManager();

    /// <summary>获取流量规则引擎</summary>
    ITrafficRuleEngine GetTrafficRuleEngine();

    // ========== 节点通信 ==========

    /// <summary>获取可达节点列表</summary>
    Task<List<PeerInfo>> GetConnectedPeersAsync();

    /// <summary>获取网络中所有已知节点（用于P2P连接）</summary>
    Task<List<PeerInfo>> GetAllKnownPeersAsync();

    /// <summary>
    /// Unlike the two peer lists above, this call takes a cancellation token, so use it when the
    /// caller may abandon the wait.
    /// </summary>
    Task<List<PeerInfo>> GetAllNetworkNodesAsync(CancellationToken cancellationToken = default);

    // ========== 状态同步 ==========

    Task<bool> SyncStatusFromServerAsync(CancellationToken cancellationToken = default);

    // ========== 注销操作 ==========

    /// <summary>从网络中注销节点</summary>
    Task<bool> UnregisterAsync(CancellationToken cancellationToken = default);

    /// <summary>
    /// 禁止自动重新注册，直到下次显式注册成功为止。
    /// </summary>
    void DisableAutoReRegisterUntilNextRegistration();
}
