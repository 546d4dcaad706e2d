using LorroNex.Client.Services.Derp;
using LorroNex.Shared.Models.Common;
using LorroNex.Client.Core.Services.Network;
using LorroNex.Client.Core.Services.Network.Routing;
using LorroNex.Client.Core.Services.NatTraversal;

using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Json;
using System.Net.Sockets;
using System.Runtime;
using System.Runtime.InteropServices;
using System.Security.Principal;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Threading;
using System.Threading.Tasks;
using Google.Protobuf.WellKnownTypes;
using Grpc.Core;
using Serilog;
using LorroNex.Client.Middleware.Traffic;
using LorroNex.Client.Models;
using LorroNex.Client.Models.Config;
using LorroNex.Coordination.V1;
using LorroNex.Client.Core.Services.Core.SubServices;
using NodeStatus = LorroNex.Client.Models.NodeStatus;
using PeerInfo = LorroNex.Coordination.V1.PeerInfo;

namespace LorroNex.Client.Services
{
    public partial class NodeManager : INodeManager, IAsyncDisposable
    {
        private readonly IConfigService _configService;
        private readonly IKeyManager _keyManager;
        private readonly ICoordinationClientFactory _coordinationClientFactory;
        private readonly IWireGuardService _wireGuardService;
        private readonly IRoutingService _routingService;
        private readonly ExitNodeService _exitNodeService;
        private readonly SubnetRouterService? _subnetRouterService;
        private readonly ITrafficStatisticsMiddleware _trafficMiddleware;
        private readonly ITrafficRuleEngine _trafficRuleEngine;
        private readonly IHeartbeatCoordinator? _heartbeatCoordinator;
        private readonly IConfigSyncService? _configSyncService;
        private readonly IOfflineMessageProcessor? _offlineMessageProcessor;
        private readonly IDiagnosticsService? _diagnosticsService;
        private readonly IUpdateService? _updateService;
        private NetworkManager? _networkManager;
        private INatTraversalOrchestrator? _orchestrator;
        private IDerpClient? _derpClient;
        
        // 省电模式开关，跨线程读写，故使用 volatile。
        private volatile bool _powerSaveMode;
        
        // DERP 中继转发器及其启动幂等门（0 未启动，1 已启动）
        private LorroNex.Client.Services.Derp.DerpPacketRelay? _derpPacketRelay;
        private int _derpForwarderStarted;
        private IDerpServerSelector? _derpServerSelector;
        private string? _lastNetmapVersion;
        private string? _lastNetmapNetworkId;
        private PeerConnectionManager? _peerConnectionManager;
        private SmartPathSelector? _smartPathSelector;
        private ITurnClient? _turnClient;
        private IAdaptiveTransport? _adaptiveTransport;
        private ITcpTransportService? _tcpTransportService;
        private IWebSocketTransportService? _webSocketTransportService;
        private string? _transportInterfaceName = null;
        private MagicDnsService? _magicDnsService;
        private ConnectionQualityMonitor? _connectionQualityMonitor;
        private INetworkChangeDetector? _networkChangeDetector;
        private ICoordinationClient? _coordinationClient;
        private HeartbeatStream? _heartbeatStream;
        private OfflineMessageQueue? _offlineMessageQueue;

        private CancellationTokenSource? _cancellationTokenSource;
        
        // NodeStateService 广播订阅（服务端状态推送 → 前端 UI）。
        // 与 _heartbeatStream 并存，独立生命周期与退避。
        private AsyncServerStreamingCall<NodeStateEvent>? _nodeStateSubscriptionCall;
        private CancellationTokenSource? _nodeStateSubscriptionCts;
        private Task? _nodeStateSubscriptionLoopTask;
        
        // 已注册但未授权（PendingApproval）节点的只读状态同步任务
        private Task? _authorizedStateSyncTask;
        private CancellationTokenSource? _authorizedStateSyncCts;
        
        // 防止内部核心循环被重复进入，使用 Interlocked 操作保证跨线程原子性。
        private int _coreInternalRunning;
        
        // 生命周期：IAsyncDisposable + Interlocked 保证多次调用等价。
        private int _disposed;
        
        private bool _isStopping = false;
        private bool _isStarting = false; // 标记是否正在启动中
        private bool _isWireguardUp = false; // 标记 WireGuard 是否已启动
        private volatile string? _lastErrorMessage;
        private System.Threading.Timer? _proactiveQualityCheckTimer;
        private BirthdayPortPredictor? _hardNatPredictor;
        private long _localEndpointFailureLogTicks;
        private long _localEndpointFailureSuppressed;
        private Task? _derpListRefreshTask;

        // 批量节点状态同步间隔
        private const int QuickStatusSyncIntervalSeconds = 10;

        // 节点状态管理
        private volatile NodeStatus _status;
        private int _preserveIntentOnNextStop;
        private int _networkChangeSeq;
        
        /// <summary>
        /// 节点组件（NodeManager）的状态。
        /// </summary>
        public NodeStatus Status
        {
            get => _status;
            private set => _status = value;
        }

        /// <summary>
        /// 注册状态（由节点状态映射而来）
        /// </summary>
        public NodeRegistrationStatus RegistrationStatus => NodeRegistrationStatusMapper.FromProto(Status.ToProto());

        public event EventHandler<NodeRegistrationStatus>? RegistrationStatusChanged;

        public event EventHandler<string>? AuthenticationFailed;

        public bool IsRunning => IsWireguardUp;

        /// <summary>
        /// IsRunning reflects only whether WireGuard is up. It is unaffected by the registration
        /// status or the server connection.
        /// </summary>
        public bool IsWireguardUp => Volatile.Read(ref _isWireguardUp);

        public bool IsStarting => Volatile.Read(ref _isStarting);

        public bool IsStopping => Volatile.Read(ref _isStopping);

        public string? LastErrorMessage => _lastErrorMessage;

        public DateTime WireguardUpSinceUtc => _wireguardUpSinceUtc;
        
        /// <summary>
        /// 设置节点状态并触发状态变化事件
        /// </summary>
        /// <param name="newStatus">新的节点状态</param>
        private void SetStatus(NodeStatus newStatus)
        {
            // Calling SetStatus with an unchanged status raises no event. It only retries
            // persistence, and that retry is skipped when the cached string already matches.
            if (Status == newStatus)
            {
                // 状态未变时仍再尝试持久化一次，补偿最近一次持久化失败的场景。
                PersistStatusToConfigIfChanged();
                return;
            }

            // The order is field, then forced persist, then event. Handlers read
            // RegistrationStatus from the new field, and the persist task is already queued when
            // they run.
            _status = newStatus;
            // 强制触发一次持久化，确保状态迁移必然被记录下来。
            PersistStatusToConfigIfChanged(force: true);
            RegistrationStatusChanged?.Invoke(this, this.RegistrationStatus);
        }

        // 最近一次已持久化到配置中的规范状态字符串（缓存）
        private string _lastPersistedStatus = string.Empty;

        /// <summary>
        /// 计算规范状态字符串并在与已持久化值不同时写回配置。
        /// </summary>
        /// <param name="force">
        /// 是否强制触发一次持久化。在状态发生真实迁移时（SetStatus）传入 true。
        /// </param>
        private void PersistStatusToConfigIfChanged(bool force = false)
        {
            var canonical = NodeRegistrationStatusMapper.ToDomainString(RegistrationStatus);
            if (!force && string.Equals(canonical, _lastPersistedStatus, StringComparison.Ordinal))
            {
                return;
            }

            // Persistence runs in the background and the caller does not await it. The task reads
            // the status again when it runs, so of two quick transitions the later one is written
            // last whichever task runs first. _lastPersistedStatus is updated only after a save
            // succeeds or the config already matches, so a failed save is retried on the next call.
            _ = System.Threading.Tasks.Task.Run(async () =>
            {
                try
                {
                    canonical = NodeRegistrationStatusMapper.ToDomainString(RegistrationStatus);
                    var cfg = _configService.Config;
                    // Even a forced call skips the disk write when the config already holds this
                    // string. It only brings the cache into line.
                    if (cfg.Node.LastRegistrationStatus == canonical)
                    {
                        _lastPersistedStatus = canonical;
                        return;
                    }
                    cfg.Node.LastRegistrationStatus = canonical;
                    await _configService.SaveConfigAsync(cfg, CancellationToken.None);
                    _lastPersistedStatus = canonical;
                }
                catch (Exception ex)
                {
                    Log.Warning(ex, "[SetStatus] failed to persist LastRegistrationStatus: {Status}", canonical);
                }
            });
        }

        /// <summary>
        /// 认证永久失败处理：停止重连、更新状态、清除过期 token 配置
        /// </summary>
        /// <param name="reason">失败原因</param>
        //
        // 用 Interlocked.CompareExchange(ref _authFailedFlag, 1, 0) 做首 CAS 门控，
        // 只有 CAS 成功的线程继续执行。
        private void OnAuthenticationPermanentlyFailed(string reason)
        {
            if (Volatile.Read(ref _disposed) != 0)
            {
                return;
            }

            // 首 CAS: 0 -> 1。失败说明已有线程进入过,直接跳过。
            if (Interlocked.CompareExchange(ref _authFailedFlag, 1, 0) != 0)
            {
                return;
            }
            // The flag is raised before any side effect. Code that checks
            // _authenticationPermanentlyFailed then sees it even while the rest of this method is
            // still running.
            _authenticationPermanentlyFailed = true;

            Log.Error("Authentication permanently failed: {Reason}", reason);
            _lastErrorMessage = reason;
            
            // 更新状态
            SetStatus(NodeStatus.AuthExpired);
            
            // 停止离线消息队列的在线状态
            _offlineMessageQueue?.SetOnlineStatus(false);
            
            // 停止后台重连
            StopBackgroundReconnect();
            
            // 清除配置中的过期 token
            _ = ClearExpiredTokenConfigAsync();
            
            // 触发认证失败事件
            AuthenticationFailed?.Invoke(this, reason);
        }

        /// <summary>
        /// 清除配置中的过期 token（AuthExpired 时在后台调用）
        /// </summary>
        //
        // 仅清除配置文件中的 NodeToken / RefreshToken，保留 ServerAddress 和 NodeId。
        private async Task ClearExpiredTokenConfigAsync()
        {
            try
            {
                var cfg = _configService.Config;
                var beforeNodeToken = !string.IsNullOrEmpty(cfg.Control.NodeToken);
                var beforeRefreshToken = !string.IsNullOrEmpty(cfg.Control.RefreshToken);

                // When both tokens are already empty, nothing is written at all.
                // LastRegistrationStatus is left as it is in that case.
                if (!beforeNodeToken && !beforeRefreshToken)
                {
                    // 已经没有可清除的 token，无需重复写盘
                    Log.Information("AuthExpired: no NodeToken/RefreshToken in config, skipping clear");
                    return;
                }

                // 记录清理前的配置状态
                Log.Information(
                    "AuthExpired: clearing expired token config. before: NodeToken={NodeTokenPresent}, RefreshToken={RefreshTokenPresent}, NodeId={NodeId}, ServerAddress={ServerAddress}, ServerNodeId={ServerNodeId}",
                    beforeNodeToken, beforeRefreshToken, cfg.Node.NodeId ?? string.Empty, cfg.Control.ServerUrl ?? string.Empty, cfg.Node.Id ?? string.Empty);

                cfg.Control.NodeToken = null;
                cfg.Control.RefreshToken = null;

                // 标记为「未注册」，保证下次启动判定为「未注册」。
                cfg.Node.LastRegistrationStatus = "Unregistered";

                // Both values are always false at this point, because the tokens were set to null
                // just above. They are logged only as a record of the cleanup.
                var afterNodeToken = !string.IsNullOrEmpty(cfg.Control.NodeToken);
                var afterRefreshToken = !string.IsNullOrEmpty(cfg.Control.RefreshToken);
                Log.Information(
                    "AuthExpired: config cleanup complete. after: NodeToken={NodeTokenPresent}, RefreshToken={RefreshTokenPresent}, NodeId kept={NodeId}, ServerAddress kept={ServerAddress}, LastRegistrationStatus={LastRegistrationStatus}",
                    afterNodeToken, afterRefreshToken, cfg.Node.NodeId ?? string.Empty, cfg.Control.ServerUrl ?? string.Empty, cfg.Node.LastRegistrationStatus);
                
                // Unlike UnregisterAsync, this path clears only the two tokens. TokenExpiresAt
                // keeps its old value.
                await _configService.SaveConfigAsync(cfg, CancellationToken.None);
                Log.Warning("AuthExpired: cleared stale NodeToken/RefreshToken from config on permanent auth failure");
            }
            catch (Exception ex)
            {
                Log.Warning(ex, "AuthExpired: failed to clear stale tokens from config (non-critical)");
            }
        }

        /// <summary>
        /// 重连退避策略参数
        /// </summary>
        private volatile int _retryCount = 0;
        private volatile bool _isNodeDisabled = false;
        private volatile bool _isNodeDeleted = false;
        private volatile bool _authenticationPermanentlyFailed;
        private int _authFailedFlag;
        /// <summary>
        /// 节点是否被禁用（控制面板禁用）
        /// </summary>
        public bool IsNodeDisabled => _isNodeDisabled;
        
        /// <summary>
        /// 节点是否被删除（控制面板删除）
        /// </summary>
        public bool IsNodeDeleted => _isNodeDeleted;
        private const int MaxRetryDelaySeconds = 120; // 2 分钟
        private const int DisabledRetryIntervalSeconds = 120; // 被禁用节点的恒定重试间隔 2 分钟
        private const int BaseRetryDelaySeconds = 1; // 1 秒起始
        private const int MaxExponentialBackoffAttempts = 5; // 指数退避只有前 5 次
        private const int MinReconnectIntervalSeconds = 1; // 最小重连间隔
        
        // 快速重连策略：网络变化时仍然需要短延迟以避免竞态条件
        private const int QuickReconnectDelayMs = 500; // 延迟 0.5 秒以避免竞态

        // 成功恢复后的连续心跳计数
        private volatile int _consecutiveSuccessfulHeartbeats = 0;
        private const int ResetRetryCountAfterHeartbeats = 3; // 成功恢复后的冷却阈值
        private bool _isReconnecting = false;
        private Task? _backgroundReconnectTask;
        private Task? _tokenRefreshTask; // token 刷新任务，避免重复刷新

        // 未授权节点兜底重注册任务
        private volatile Task? _autoReRegisterTask;
        // 自动重注册独立的 CancellationTokenSource，生命周期与任务绑定。
        private volatile CancellationTokenSource? _autoReRegisterCts;
        
        // CAS 防止自动重注册重入
        private int _autoReRegisterRunning;

        private int _suppressAutoReRegister;

        /// <summary>
        /// Starting at DateTime.MinValue makes the first elapsed-time check treat the last sync as
        /// long ago.
        /// </summary>
        private long _lastImmediatePeerSyncTicks = DateTime.MinValue.Ticks;

        private bool _failClosedIneffectiveWarned;

        private List<PeerInfo> _appliedPeers = new List<PeerInfo>();
        private readonly object _appliedPeersLock = new object();
        private DateTime _wireguardUpSinceUtc = DateTime.MinValue; // 最近一次 WireGuard 连接建立的 UTC 时间
        private readonly SemaphoreSlim _operationLock = new SemaphoreSlim(1, 1);
        private readonly ConcurrentDictionary<string, DateTime> _lastEndpointReselectionTime = new();
        private DateTime _hardNatCandidatesExpiryUtc = DateTime.MinValue;
        private IReadOnlyList<string> _hardNatCandidates = Array.Empty<string>();
        private readonly SemaphoreSlim _hardNatGate = new SemaphoreSlim(1, 1);
        private string _lastReportedEndpointsKey = string.Empty;
        private readonly ConcurrentDictionary<string, long> _callMeMaybeTicks = new(StringComparer.Ordinal);

        /// <summary>
        /// 用户意图：1 表示用户希望保持连接，0 表示用户已主动断开。
        /// 通过 Volatile / Interlocked 读写以保证跨线程可见性。
        /// </summary>
        private int _userWantsConnected = 1;
        public bool UserWantsConnected => System.Threading.Volatile.Read(ref _userWantsConnected) != 0;
        private DateTime _lastAddressRebuildUtc = DateTime.MinValue;
        private readonly SemaphoreSlim _networkChangeLock = new SemaphoreSlim(1, 1);
        private DateTime _lastNetworkBackoffResetAt = DateTime.MinValue;
        private readonly ConcurrentDictionary<string, PeerEndpointQuality> _peerEndpointQualities = new(StringComparer.OrdinalIgnoreCase);
        private readonly ConcurrentDictionary<string, DateTime> _peerGoneTimestamps = new(StringComparer.OrdinalIgnoreCase);
        
        // 可被中断的退避等待信号
        private CancellationTokenSource _reconnectWakeCts = new CancellationTokenSource();
        private readonly object _reconnectWakeLock = new object();
        // 最近一次重连尝试的本地时间戳
        private DateTime _lastReconnectAttempt = DateTime.MinValue;

        private readonly object _reconnectLock = new object();
        private readonly object _tokenRefreshLock = new object();

        // 保证只有一个 token 刷新任务执行
        private readonly SemaphoreSlim _tokenRefreshExecuteLock = new SemaphoreSlim(1, 1);

        // 未授权节点重新注册的节流
        private DateTime _lastAutoReRegisterAttemptUtc = DateTime.MinValue;

        // 进入待审批（保活）状态的时间戳，由 UnregisterAsync 设置
        private DateTime _pendingApprovalRegisteredUtc = DateTime.MinValue;

        // SyncConfigAsync 重入防护，强制串行化配置同步。
        private readonly SemaphoreSlim _syncConfigLock = new SemaphoreSlim(1, 1);

        private readonly HashSet<string> _crossNetworkRoutes = new HashSet<string>();
        private readonly object _crossNetworkRoutesLock = new object();

        // 最近一次刷新 token 失败的时间
        private DateTime _refreshTokenFailedAt = DateTime.MinValue;

        private readonly object _pendingPeerRemovalsLock = new object();
        private readonly Dictionary<string, CancellationTokenSource> _pendingPeerRemovals = new Dictionary<string, CancellationTokenSource>();

        /// <summary>
        /// 节点管理器构造函数
        /// </summary>
        public NodeManager(
            IConfigService configService,
            IKeyManager keyManager,
            ICoordinationClientFactory coordinationClientFactory,
            IWireGuardService wireGuardService,
            IRoutingService routingService,
            ExitNodeService exitNodeService,
            SubnetRouterService? subnetRouterService = null,
            INatTraversalOrchestrator? orchestrator = null,
            ITrafficStatisticsMiddleware? trafficMiddleware = null,
            ITrafficRuleEngine? trafficRuleEngine = null,
            ITurnClient? turnClient = null,
            IAdaptiveTransport? adaptiveTransport = null,
            IHeartbeatCoordinator? heartbeatCoordinator = null,
            IConfigSyncService? configSyncService = null,
            IOfflineMessageProcessor? offlineMessageProcessor = null,
            IDiagnosticsService? diagnosticsService = null,
            IUpdateService? updateService = null,
            ITcpTransportService? tcpTransportService = null,
            IWebSocketTransportService? webSocketTransportService = null)
        {
            _configService = configService ?? throw new ArgumentNullException(nameof(configService));
            _keyManager = keyManager ?? throw new ArgumentNullException(nameof(keyManager));
            _coordinationClientFactory = coordinationClientFactory ?? throw new ArgumentNullException(nameof(coordinationClientFactory));
            _wireGuardService = wireGuardService ?? throw new ArgumentNullException(nameof(wireGuardService));
            _routingService = routingService ?? throw new ArgumentNullException(nameof(routingService));
            _exitNodeService = exitNodeService ?? throw new ArgumentNullException(nameof(exitNodeService));
            _subnetRouterService = subnetRouterService;
            _orchestrator = orchestrator;
            _trafficMiddleware = trafficMiddleware!;
            _trafficRuleEngine = trafficRuleEngine ?? new TrafficRuleEngine();
            _turnClient = turnClient;
            _adaptiveTransport = adaptiveTransport;
            _heartbeatCoordinator = heartbeatCoordinator;
            _configSyncService = configSyncService;
            _offlineMessageProcessor = offlineMessageProcessor;
            _diagnosticsService = diagnosticsService;
            _updateService = updateService;
            _tcpTransportService = tcpTransportService;
            _webSocketTransportService = webSocketTransportService;
            
            // 构造期把上一轮进程持久化到 Config.Node.LastRegistrationStatus 的规范状态字符串
            // 还原回 _status 字段（不走 SetStatus，避免向 UI 广播无谓事件）。
            try
            {
                var cfg = _configService.Config;
                var stored = cfg.Node.LastRegistrationStatus;
                if (!string.IsNullOrWhiteSpace(stored))
                {
                    var status = NodeRegistrationStatusMapper.FromDomainString(stored);
                    if (status != LorroNex.Shared.Models.Common.NodeRegistrationStatus.NotRegistered)
                    {
                        // 注册资产（Id / NodeToken / VirtualIp）不完整时视为残留，不还原状态。
                        var hasCompleteResidue =
                            !string.IsNullOrEmpty(cfg.Node.Id)
                            && !string.IsNullOrEmpty(cfg.Control.NodeToken)
                            && !string.IsNullOrEmpty(cfg.Network?.VirtualIp);
                        // All three of Id, NodeToken and VirtualIp must be non-empty. If any one
                        // is empty, _status stays at its default value.
                        if (!hasCompleteResidue)
                        {
                            Log.Warning(
                                "[NodeManager.ctor] detected partial registration residue: LastRegistrationStatus={Status} 但 cfg.Node.Id/NodeToken/Network.VirtualIp 至少有一项为空，跳过状态还原，保持 Unspecified 以触发重新注册流程",
                                stored);
                            // 连带清空内存配置中的残留状态
                            if (!string.IsNullOrEmpty(cfg.Node.LastRegistrationStatus))
                            {
                                // Only the in-memory config is cleared here, and nothing is saved.
                                // Unless something later saves the config, the stale value stays
                                // on disk, and the same check runs again on the next start.
                                cfg.Node.LastRegistrationStatus = string.Empty;
                            }
                        }
                        else
                        {
                            var protoStatus = NodeRegistrationStatusMapper.ToProto(status);
                            // The status is restored without SetStatus, so no event is raised and
                            // nothing is written back during construction.
                            _status = (NodeStatus)protoStatus;
                            _lastPersistedStatus = stored;
                            Log.Information(
                                "[NodeManager.ctor] restored registration state from config: {Canonical} (proto={Proto})",
                                stored, protoStatus);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Log.Warning(ex, "[NodeManager.ctor] failed to read LastRegistrationStatus, starting with Unspecified");
            }
            
            // 如果传入了 heartbeatCoordinator，订阅其事件
            if (_heartbeatCoordinator != null)
            {
                // These handlers only log. Reconnect decisions are not driven from here.
                _heartbeatCoordinator.OnDisconnected += (reason) =>
                {
                    Log.Warning("NodeManager: heartbeat disconnected: {Reason}", reason);
                };

                _heartbeatCoordinator.OnRecovered += () =>
                {
                    Log.Information("NodeManager: heartbeat recovered");
                };
            }
            
            // 设置 ExitNodeService 的 PeerEndpoints 提供者
            _exitNodeService.SetPeerEndpointsProvider(() =>
            {
                // A fresh list is built on each call. Peers without endpoints are skipped. An
                // exception is logged, and whatever was collected so far is returned.
                var result = new List<(string NodeId, List<string> Endpoints)>();
                try
                {
                    if (_peerConnectionManager != null)
                    {
                        var allPeerStates = _peerConnectionManager.GetAllPeerStates();
                        if (allPeerStates != null)
                        {
                            foreach (var peerState in allPeerStates)
                            {
                                if (peerState.Peer?.Endpoints != null && peerState.Peer.Endpoints.Count > 0)
                                {
                                    result.Add((peerState.Peer.NodeId, peerState.Peer.Endpoints.ToList()));
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    Log.Debug(ex, "[ExitNode] Failed to get peer endpoints for exit node service");
                }
                return result;
            });
        }

        private async Task<ICoordinationClient?> TryGetCoordinationClientAsync()
        {
            if (_coordinationClient != null)
            {
                return _coordinationClient;
            }

            try
            {
                var serverUrl = _configService.Config.Control.ServerUrl;
                if (string.IsNullOrEmpty(serverUrl))
                {
                    Log.Debug("[SyncStatus] Control.ServerUrl is empty, skipping CoordinationClient creation");
                    return null;
                }

                // The 5-second limit covers both creating the client and connecting it, including
                // any failover between servers.
                using var cts = new CancellationTokenSource(TimeSpan.FromSeconds(5));
                var client = await _coordinationClientFactory.CreateAndConnectWithFailoverAsync(cts.Token);
                await ReplaceCoordinationClientAsync(client);

                var nodeToken = _configService.Config.Control.NodeToken;
                // The token is applied only when one is stored. A client created before
                // registration carries no token.
                if (!string.IsNullOrEmpty(nodeToken))
                {
                    _coordinationClient?.SetNodeToken(nodeToken);
                }
            }
            catch (Exception ex)
            {
                Log.Warning(ex, "[SyncStatus] failed to create/connect CoordinationClient");
                return null;
            }

            return _coordinationClient;
        }

        /// <summary>
        /// 获取当前已连接到本机的对端节点列表
        /// </summary>
        /// <returns>如果未连接到任何节点或无法获取，则返回空列表</returns>
        public Task<List<PeerInfo>> GetConnectedPeersAsync()
        {
            if (_peerConnectionManager == null)
            {
                return Task.FromResult(new List<PeerInfo>());
            }
            
            // Only Direct, Derp and PeerRelay modes count as connected. A peer in any other mode
            // is left out.
            return Task.FromResult(
                _peerConnectionManager.GetAllPeerStates()
                .Where(x => x.ConnectionMode == ConnectionMode.Direct || 
                            x.ConnectionMode == ConnectionMode.Derp || 
                            x.ConnectionMode == ConnectionMode.PeerRelay)
                .Select(x => x.Peer)
                .ToList());
        }

        /// <summary>
        /// 获取所有已知的对端节点列表（本地缓存中的所有节点）
        /// </summary>
        public Task<List<PeerInfo>> GetAllKnownPeersAsync()
        {
            if (_peerConnectionManager != null)
            {
                var peerStates = _peerConnectionManager.GetAllPeerStates();
                // Distinct relies on protobuf message equality, so peers with identical content
                // collapse into one entry. An empty state list falls back to the connected-peer
                // query.
                if (peerStates != null && peerStates.Count > 0)
                {
                    return Task.FromResult(
                        peerStates
                            .Where(s => s.Peer != null)
                            .Select(s => s.Peer!)
                            .Distinct()
                            .ToList());
                }
            }

            // 降级：回退到只获取已连接的对端
            return GetConnectedPeersAsync();
        }

        /// <summary>
        /// 从服务端拉取当前网络中的所有节点列表（包括当前节点本身）。
        /// 如果服务端不可达或未持有节点令牌，则降级到获取本地缓存中的节点。
        /// </summary>
        public async Task<List<PeerInfo>> GetAllNetworkNodesAsync(CancellationToken cancellationToken = default)
        {
            // Without a client or a token, the list comes from the local cache instead of the
            // server. The server list includes this node, while the cache holds only the peers it
            // tracks.
            if (_coordinationClient == null || string.IsNullOrEmpty(_configService.Config.Control.NodeToken))
            {
                return await GetAllKnownPeersAsync();
            }

            try
            {
                // 通过 GetNetworkPeersAsync 拉取全量节点列表
                var response = await _coordinationClient.GetNetworkPeersAsync(
                    new GetNetworkPeersRequest
                    {
                        NodeToken = _configService.Config.Control.NodeToken,
                        NetworkId = _configService.Config.Network.NetworkId
                    },
                    cancellationToken);

                Log.Debug("GetAllNetworkNodesAsync: fetched {Count} nodes from server", response.Peers.Count);
                return response.Peers.ToList();
            }
            catch (Exception ex)
            {
                Log.Warning(ex, "GetAllNetworkNodesAsync: failed to fetch node list from server, falling back to local cache");
                return await GetAllKnownPeersAsync();
            }
        }

        public NetworkManager? GetNetworkManager()
        {
            return _networkManager;
        }

        /// <summary>
        /// 获取流量规则引擎实例
        /// </summary>
        public ITrafficRuleEngine GetTrafficRuleEngine()
        {
            return _trafficRuleEngine;
        }

        /// <summary>
        /// 获取 MagicDNS 服务实例
        /// </summary>
        /// <returns>
        /// MagicDNS 服务实例，如果未初始化则返回 null
        /// </returns>
        public MagicDnsService? GetMagicDnsService()
        {
            return _magicDnsService;
        }

#if LEGACY_PROTO
        /// <summary>
        /// 从服务端拉取节点状态并同步到本地。
        /// </summary>
        public async Task<bool> SyncStatusFromServerAsync(CancellationToken cancellationToken = default)
        {
            if (cancellationToken.IsCancellationRequested)
                return false;

            if (_isNodeDeleted)
            {
                Log.Debug("[SyncStatus] skipped, node has been deleted");
                return false;
            }

            if (string.IsNullOrEmpty(_configService.Config.Control.NodeToken))
            {
                Log.Debug("[SyncStatus] skipped, config.Control.NodeToken is empty (expected for ~13ms post-startup window)");
                return false;
            }

            try
            {
                // A cached client is returned as it is, without checking whether it is still
                // connected.
                var grpcClient = await TryGetCoordinationClientAsync();
                if (grpcClient == null)
                    return false;

                // 无 token 或 token 已过期时跳过同步。
                var cfgCtl = _configService.Config.Control;
                // A null TokenExpiresAt counts as valid. An expiry less than 2 minutes away counts
                // as expired. For example, with an expiry at 10:01:00 UTC and a current time of
                // 10:00:00 UTC, the sync is skipped.
                var hasValidToken = !string.IsNullOrEmpty(cfgCtl.NodeToken) &&
                                    (cfgCtl.TokenExpiresAt is null || cfgCtl.TokenExpiresAt.Value > DateTime.UtcNow.AddMinutes(2));
                if (!hasValidToken)
                {
                    Log.Debug("[SyncStatus] skipped, node token is empty or expired");
                    return false;
                }

                var response = await grpcClient.SyncNodeStatusAsync(
                    new SyncNodeStatusRequest
                    {
                        NodeToken = _configService.Config.Control.NodeToken,
                        ClientVersion = ClientVersionInfo.Raw,
                        ControllerEnabled = _configService.Config.Node.IsControllerEnabled,
                    },
                    cancellationToken);

                // 直接使用 Seconds / Nanos 换算，越界时返回 null 而不是抛出异常。
                static System.DateTime? TryToDateTime(Google.Protobuf.WellKnownTypes.Timestamp? ts)
                {
                    if (ts == null) return null;
                    // These bounds are the Unix-second values of the DateTime range. Timestamps
                    // outside them return null rather than throwing.
                    if (ts.Seconds < -62135596800L) return null; // 早于 0001-01-01
                    if (ts.Seconds > 253402300799L) return null; // 晚于 9999-12-31 23:59:59
                    var nanos = ts.Nanos;
                    if (nanos < 0) nanos = 0;
                    if (nanos > 999_999_999) nanos = 999_999_999;
                    // Nanos are clamped to 0..999,999,999 and then truncated to 100 ns ticks. For
                    // example, 1,250 ns becomes 12 ticks, and 99 ns becomes 0.
                    return System.DateTimeOffset.FromUnixTimeSeconds(ts.Seconds)
                                               .AddTicks(nanos / 100) // 1 tick = 100 纳秒
                                               .UtcDateTime;
                }

                static string TimestampToString(Google.Protobuf.WellKnownTypes.Timestamp? ts)
                {
                    var dt = TryToDateTime(ts);
                    if (dt == null) return string.Empty;
                    // The result is UTC with no zone marker in the string.
                    return dt.Value.ToString("yyyy-MM-dd HH:mm:ss");
                }

                // 检查节点是否被禁用
                bool serverStateChanged = false;
                if (response.DisabledReason != DisabledReason.Unspecified)
                {
                    if (!_isNodeDisabled)
                    {
                        _isNodeDisabled = true;
                        Log.Warning("[SyncStatus] node is disabled on server, Reason={Reason}", response.DisabledReason);
                    }
                    else
                    {
                        _isNodeDisabled = true;
                    }

                    // 记录禁用原因和时间
                    var reason = response.DisabledReason.ToString();
                    var when = TimestampToString(response.DisabledAt);
                    Log.Information(
                        "[SyncStatus] node disabled (reason: {Reason}, disabled at: {When})",
                        reason,
                        when);
                    if (!string.IsNullOrEmpty(reason))
                    {
                        _lastErrorMessage = $"Node disabled ({reason}) at {when}";
                    }
                }
                else
                {
                    if (_isNodeDisabled)
                    {
                        _isNodeDisabled = false;
                        Log.Information("[SyncStatus] node re-enabled on server");
                    }
                }

                // 先检查节点是否已被删除——删除是终局，不应被后续状态覆盖
                if (response.IsDeleted && !_isNodeDeleted)
                {
                    _isNodeDeleted = true;
                    var deletedReason = response.DeletedReason.ToString();
                    var deletedAt = TimestampToString(response.DeletedAt);
                    Log.Warning(
                        "[SyncStatus] node deleted on server (reason: {Reason}, at: {At})",
                        deletedReason, deletedAt);
                    SetStatus(NodeStatus.Disconnected);
                }

                // 服务端拒绝（Rejected）视为 NotApproved，其余以服务端状态为准。
                var statusFromServer = response.RegistrationStatus switch
                {
                    2 /* Rejected from server */ => NodeStatus.NotApproved,
                    _ => (NodeStatus)response.ServerStatus,
                };

                // 已删除节点不允许其他状态覆盖
                if (_isNodeDeleted)
                {
                    Log.Debug("SyncStatusFromServerAsync: node is deleted, keeping Deleted status");
                }
                else if (cancellationToken.IsCancellationRequested)
                {
                    Log.Debug("SyncStatusFromServerAsync: operation cancelled, skipping status update");
                }
                else if (Status != statusFromServer)
                {
                    // This writes _status directly instead of going through SetStatus, so a status
                    // change from the server raises no RegistrationStatusChanged event. It is
                    // persisted only by the non-forced call below. The caller learns of the change
                    // from the true return value.
                    _status = statusFromServer;
                    serverStateChanged = true;
                }
                else if (_status == NodeStatus.Disabled && _isNodeDisabled == false)
                {
                    // 节点未被禁用但状态仍为 Disabled 时，强制复位为 Idle。
                    Log.Warning("[SyncStatus] Forcing status reset from Disabled to Idle (node not disabled)");
                    SetStatus(NodeStatus.Idle);
                }

                // 无论状态是否变化，都再尝试持久化一次。
                PersistStatusToConfigIfChanged();
                return serverStateChanged;
            }
            catch (Exception ex)
            {
                Log.Warning(ex, "[SyncStatus] failed");
                return false;
            }
        }
#endif

        internal async Task<bool> SyncNetworkInfoFromRegistrationResponseAsync(ClientConfig config, RegisterNodeResponse response, bool allowSave = true)
        {
            if (config == null || response is null)
            {
                return false;
            }

            bool dirty = false;

            // Empty fields in the response never overwrite existing values. A partial response
            // therefore keeps what the config already has.
            if (!string.IsNullOrEmpty(response.ServerNodeId) && config.Node.ServerNodeId != response.ServerNodeId)
            {
                config.Node.ServerNodeId = response.ServerNodeId;
                dirty = true;
            }
            if (!string.IsNullOrEmpty(response.NodeToken) && config.Control.NodeToken != response.NodeToken)
            {
                config.Control.NodeToken = response.NodeToken;
                dirty = true;
            }
            if (!string.IsNullOrEmpty(response.RefreshToken) && config.Control.RefreshToken != response.RefreshToken)
            {
                config.Control.RefreshToken = response.RefreshToken;
                dirty = true;
            }
            if (response.TokenExpiresAt is not null)
            {
                var utc = response.TokenExpiresAt.ToDateTime();
                if (config.Control.TokenExpiresAt is null || config.Control.TokenExpiresAt.Value != utc)
                {
                    config.Control.TokenExpiresAt = utc;
                    dirty = true;
                }
            }
            if (!string.IsNullOrEmpty(response.ClientKey) && config.Control.ClientKey != response.ClientKey)
            {
                config.Control.ClientKey = response.ClientKey;
                dirty = true;
            }
            if (!string.IsNullOrEmpty(response.VirtualIp) && config.Network.VirtualIp != response.VirtualIp)
            {
                Serilog.Log.Information(
                    "[SyncNetInfo] VirtualIp corrected by server: {Old} -> {New}",
                    config.Network.VirtualIp, response.VirtualIp);
                config.Network.VirtualIp = response.VirtualIp;
                dirty = true;
            }
            if (!string.IsNullOrEmpty(response.VirtualIpv6) && config.Network.VirtualIpv6 != response.VirtualIpv6)
            {
                config.Network.VirtualIpv6 = response.VirtualIpv6;
                dirty = true;
            }
            if (!string.IsNullOrEmpty(response.NetworkCidr) && config.Network.Cidr != response.NetworkCidr)
            {
                config.Network.Cidr = response.NetworkCidr;
                dirty = true;
            }
            if (!string.IsNullOrEmpty(response.NetworkCidrV6) && config.Network.CidrV6 != response.NetworkCidrV6)
            {
                config.Network.CidrV6 = response.NetworkCidrV6;
                dirty = true;
            }
            // IPv6 is only ever switched on here. A response with Ipv6Supported false leaves an
            // enabled setting unchanged.
            if (response.Ipv6Supported && !config.Network.Ipv6Enabled)
            {
                config.Network.Ipv6Enabled = true;
                dirty = true;
            }

            if (!string.IsNullOrEmpty(response.NetworkId) && config.Network.NetworkId != response.NetworkId)
            {
                config.Network.NetworkId = response.NetworkId;
                dirty = true;
            }
            if (!string.IsNullOrEmpty(response.NetworkName) && config.Network.NetworkName != response.NetworkName)
            {
                config.Network.NetworkName = response.NetworkName;
                dirty = true;
            }
            // 仅在有实际变更时持久化,避免无谓的磁盘写入
            if (dirty && allowSave)
            {
                try
                {
                    await _configService.SaveConfigAsync(config, default);
                }
                // 保存失败以 Warning 记录，内存中的状态不受影响。
                catch (Exception ex)
                {
                    Log.Warning(ex, "[SyncNetInfo] failed to save synced configuration (in-memory state unaffected)");
                }
            }
            // This returns true whenever fields changed, even when the save failed or was skipped.
            return dirty;
        }

        /// <summary>
        /// 取消注册并清理资源
        /// Phase 1: 通知服务端 (gRPC)
        /// Phase 2: 清除配置中的令牌并将注册状态写为 Unregistered
        /// Phase 3: 更新本地状态
        /// Phase 4: WireGuard 已启动时停止连接
        /// </summary>
        public async Task<bool> UnregisterAsync(CancellationToken cancellationToken = default)
        {
            Log.Information("[UnregisterAsync] starting unregister sequence (Phase1 notify-server, Phase2 disk-clean, Phase3 state-update, Phase4 post-clean)");

            // Phase 1: 通知服务端取消节点注册
            if (_coordinationClient != null && !string.IsNullOrEmpty(_configService.Config.Control.NodeToken))
            {
                try
                {
                    var response = await _coordinationClient.UnregisterNodeAsync(
                        new UnregisterNodeRequest
                        {
                            NodeToken = _configService.Config.Control.NodeToken
                        },
                        cancellationToken: cancellationToken);

                    if (response.Ok)
                    {
                        Log.Information("[UnregisterAsync] node unregistered successfully on server: {NodeId}", _configService.Config.Node.NodeId);
                    }
                    else
                    {
                        Log.Warning("[UnregisterAsync] server unregister failed: {Message}, continuing with local cleanup", response.ErrorInfo?.Message);
                    }
                }
                catch (Exception ex)
                {
                    Log.Warning(ex, "[UnregisterAsync] error notifying server, continuing with local cleanup");
                }
            }

            // Phase 2: 仅清除令牌内容，保留密钥与 NodeId / NetworkId
            try
            {
                var current = _configService.Config;

                current.Control.NodeToken = null;
                current.Control.RefreshToken = null;
                // Unlike the auth-expired path, this also clears TokenExpiresAt. The keys, NodeId
                // and NetworkId are kept so that a later registration can reuse them.
                current.Control.TokenExpiresAt = null;

                current.Node.LastRegistrationStatus = NodeRegistrationStatusMapper.ToDomainString(NodeRegistrationStatus.NotRegistered);

                await _configService.SaveConfigAsync(current, default(CancellationToken));

                Log.Information(
                    "[UnregisterAsync] Phase2: wrote Unregistered to disk (NodeId kept={HasNodeId}, NetworkId kept={HasNetworkId}, only tokens cleared)",
                    !string.IsNullOrEmpty(current.Node.NodeId),
                    !string.IsNullOrEmpty(current.Network.NetworkId));
            }
            catch (Exception ex)
            {
                Log.Warning(ex, "[UnregisterAsync] Phase2: config write failed, continuing in-process cleanup only (_status set, connection teardown best-effort)");
            }

            // Phase 3: 设置状态并记录保活时间戳
            SetStatus(NodeStatus.Disabled);
            // This is the UTC time the keepalive state was entered. It is set after the status so
            // that both describe the same transition.
            _pendingApprovalRegisteredUtc = DateTime.UtcNow;
            Log.Information("[UnregisterAsync] Phase3: cloud status set to Disabled, keepalive timestamp marked");

            // Phase 4: 仅在 WireGuard 已启动时停止连接
            if (IsWireguardUp)
            {
                Interlocked.Exchange(ref _preserveIntentOnNextStop, 1);
                await StopAsync();
                SetStatus(NodeStatus.Disabled);
                Log.Information("[UnregisterAsync] Phase4: StopAsync completed after unregister");
            }
            else
            {
                Log.Information("[UnregisterAsync] Phase4: WireGuard not up, skipping StopAsync (already preserved for keepalive)");
            }

            // The method returns true even when the server notify or the Phase 2 write failed.
            _retryCount = 0;
            Log.Information("[UnregisterAsync] unregister sequence completed (Disabled + keepalive pending)");
            return true;
        }

        public async Task InitializeAsync()
        {
            Log.Information("Initializing node manager...");

            // 加载配置
            await _configService.InitializeAsync();
            // The proxy settings need the config loaded first. They are applied before any key or
            // network work.
            ProxySettings.Initialize(_configService.Config.Proxy);

            // 生成或加载密钥
            var keyPair = await _keyManager.GenerateOrLoadKeysAsync();
            
            // 配置中 Node.Id / PrivateKey 为空时，用密钥管理器提供的值补齐。
            var cfg = _configService.Config;
            // The Id and private key are filled only when empty and are not saved here. They reach
            // disk with the next config save.
            if (string.IsNullOrEmpty(cfg.Node.Id))
            {
                cfg.Node.Id = keyPair.NodeId;
            }
            if (string.IsNullOrEmpty(cfg.Node.PrivateKey) && !string.IsNullOrEmpty(keyPair.PrivateKey))
            {
                cfg.Node.PrivateKey = keyPair.PrivateKey;
            }
            
            Log.Information("Node manager initialization completed");
        }

#if LEGACY_PROTO
        /// <summary>
        /// 注册节点
        /// </summary>
        /// <param name="controlServerUrl">控制服务器 URL</param>
        /// <param name="networkId">网络ID（可选）</param>
        /// <param name="networkCode">网络码（可选）</param>
        /// <param name="userToken">用户令牌（可选）</param>
        public async Task RegisterAsync(string controlServerUrl, string? networkId = null, string? networkCode = null, string? userToken = null)
        {
            Log.Information("Registering node with control server: {Url}", controlServerUrl);

            // The status is set directly, so no event is raised and nothing is persisted at the
            // start of registration.
            _status = NodeStatus.Starting;

            try
            {
                // 获取本地密钥
                var keys = await _keyManager.LoadKeysAsync();
                if (keys == null)
                {
                    throw new InvalidOperationException("No keys found. Generate keys first.");
                }

                // 获取本地网络信息
                var localIpv6Enabled = _networkManager?.Ipv6Enabled ?? false;

                // 构建注册请求
                const string appName = "LorroNex.Client.App";
                // NatType is Unknown and ListenPort is 0 in this request, because NAT detection
                // runs only after a successful registration.
                var request = new RegisterNodeRequest
                {
                    NodeName = Environment.MachineName,
                    NodeType = ClientType.Pc,
                    OsType = OsUtils.GetOsType(),
                    OsVersion = OsUtils.GetOsVersion(),
                    ClientVersion = ClientVersionInfo.Raw,
                    ClientType = ClientType.Pc,
                    ClientAppName = appName,
                    WgPublicKey = keys.PublicKey,
                    NetworkId = networkId ?? string.Empty,
                    NetworkCode = networkCode ?? string.Empty,
                    UserToken = userToken ?? string.Empty,
                    Ipv6Supported = localIpv6Enabled,
                    NatType = NatType.Unknown,
                    PreferredTransport = Transport.Udp,
                    ListenPort = 0,
                };
                {
                    // 发送注册请求
                    var response = await _coordinationClient!.RegisterNodeAsync(request);

                    if (response.Success)
                    {
                        Log.Information("Node registered successfully: {NodeId}", response.Node.Id);

                        // 同步网络信息
                        await SyncNetworkInfoFromRegistrationResponseAsync(_configService.Config, response, true);

                        // 注册成功后把服务端返回的审批状态写入本地配置
                        try
                        {
                            var cfgRunning = _configService.Config;
                            if (cfgRunning != null)
                            {
                                // 持久化本地注册状态，以便重启后无需等服务端回复即可识别
                                cfgRunning.Node.LastRegistrationStatus =
                                    response.Node.Status switch
                                    {
                                        LorroNex.Coordination.V1.LegacyNodeStatus.Online
                                            => LorroNex.Shared.Models.Common.NodeRegistrationStatusMapper.ToDomainString(
                                                LorroNex.Shared.Models.Common.NodeRegistrationStatus.Approved),
                                        LorroNex.Coordination.V1.LegacyNodeStatus.Disabled
                                            => LorroNex.Shared.Models.Common.NodeRegistrationStatusMapper.ToDomainString(
                                                LorroNex.Shared.Models.Common.NodeRegistrationStatus.Rejected),
                                        _ => LorroNex.Shared.Models.Common.NodeRegistrationStatusMapper.ToDomainString(
                                                LorroNex.Shared.Models.Common.NodeRegistrationStatus.Pending),
                                    };
                                // 注册成功后持久化 endpoint 供下次启动使用
                                if (!string.IsNullOrEmpty(response.Node.PublicEndpointString))
                                {
                                    cfgRunning.Node.LastPublicEndpoint = response.Node.PublicEndpointString;
                                }
                                await _configService.SaveConfigAsync(cfgRunning);

                                Log.Information(
                                    "Approval replicated to local config: Status={Status}",
                                    cfgRunning.Node.LastRegistrationStatus);
                            }
                        }
                        catch (Exception ex2)
                        {
                            Log.Warning(ex2, "Failed to persist approval status after register (non-critical)");
                        }

                        // 配置 WireGuard
                        await _wireGuardService.ConfigureAsync(response, keys);

                        // 记录节点类型（用于判断是否使用 macvlan 兼容模式）
                        var nodeType = response.Node.NodeType;
                        if (nodeType == ClientType.Pc)
                        {
                            Log.Information("Node is a PC, using native WireGuard mode");
                        }
                        else
                        {
                            Log.Information("Node is {NodeType}, may use macvlan compatibility mode", nodeType);
                        }

                        // E2E数据加密
                        if (response.E2ePublicKey is { Length: > 0 })
                        {
                            // The key bytes are stored as Base64 text. When the response carries
                            // no key, the stored one is cleared, so a stale key does not stay in
                            // place.
                            var pubKey = System.Convert.ToBase64String(response.E2ePublicKey);
                            KeyManager.SaveE2eExchangePublicKey(_configService.Config.Node.Id, pubKey);
                        }
                        else
                        {
                            KeyManager.ClearE2eExchangePublicKey();
                        }

                        // 启动网络和心跳服务前先做 NAT 探测
                        try
                        {
                            // Any failure here, including a missing orchestrator, is logged, and
                            // startup continues without NAT information.
                            var caps = await _orchestrator!.DetectAsync();
                            if (_networkManager != null)
                            {
                                _networkManager.NatType = caps.NatType;
                                _networkManager.ExternalEndpoint = caps.ExternalEndpoint;
                            }
                            Log.Information("[Register] NAT detection finished before network start: {NatType}",
                                caps.NatType);
                        }
                        catch (Exception discoveryEx)
                        {
                            Log.Warning(discoveryEx, "[Register] NAT detection failed before network start");
                        }

                        await StartNetworkAndHeartbeatAsync(response);

                        // Connected is set only after the network and heartbeat have started. It
                        // is written directly, so no event is raised.
                        _status = NodeStatus.Connected;
                        Log.Information("Node fully initialized and connected");

                        // 上报客户端应用信息
                        var appVer = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version?.ToString() ?? "unknown";
                        // Client app info is reported only while the client reports itself
                        // connected. Otherwise it is skipped without a retry.
                        if (_coordinationClient!.IsConnected)
                        {
                            await _coordinationClient.DetectOsAndReportClientAppInfoAsync(
                                clientAppName: "LorroNex.Client.App",
                                clientAppVersion: appVer);
                        }
                        // 连接后通知更新服务
                        _updateService?.InvokeAfterConnect();
                    }
                    else
                    {
                        Log.Error("Failed to register node: {Message}", response.ErrorMessage);
                        _lastErrorMessage = response.ErrorMessage;
                        _status = NodeStatus.Stopped;
                    }
                }

                // 注册后清除重连计数并停止后台重连
                _consecutiveSuccessfulHeartbeats = 0;
                StopBackgroundReconnect();
            }
            catch (RpcException rpcEx)
            {
                Log.Error(rpcEx, "Registration failed with RPC error: {Status}", rpcEx.Status.Detail);
                _lastErrorMessage = rpcEx.Status.Detail;
                // An RPC failure keeps only the status detail as the error message. Other
                // exceptions use their Message.
                _status = NodeStatus.Stopped;
            }
            catch (Exception ex)
            {
                Log.Error(ex, "Registration failed");
                _lastErrorMessage = ex.Message;
                _status = NodeStatus.Stopped;
            }
        }
#endif
    }
}
