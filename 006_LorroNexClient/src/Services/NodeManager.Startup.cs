/*
 * Drives the node from a saved registration to a running tunnel. StartAsync takes _operationLock
 * and checks the stored server URL, virtual IP and node token. It then either starts the core
 * directly or, while the node is Pending, runs WaitForAuthorizationAsync, which re-registers on a
 * 30 or 120 second cycle while QuickStatusSyncLoopAsync polls status alongside it. StartCoreAsync
 * waits at most 60 seconds for StartCoreInternalAsync, which brings up the interface, firewall,
 * coordination client, DERP, DNS, exit node, subnet routing and heartbeat stream in that order and
 * sets _isWireguardUp only at the end. ForceReRegisterAsync wipes keys and the stored identity
 * before registering afresh, and the start paths share _cancellationTokenSource and the
 * _isStarting and _coreInternalRunning flags.
 */
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Net.Sockets;
using System.Security.Cryptography;
using Grpc.Core;
using VersionInfo = LorroNex.Client.Core.Infrastructure.VersionInfo;
using LorroNex.Client.Middleware.Traffic;
using LorroNex.Client.Models;
using LorroNex.Client.Models.Config;
using LorroNex.Client.Services;
using LorroNex.Client.Services.Network;
using LorroNex.Coordination.V1;
using NodeStatus = LorroNex.Client.Models.NodeStatus;
using LorroNex.Shared.Models.Common;
using LorroNex.Client.Core.Services.Network;

namespace LorroNex.Client.Services;

/// <summary>LorroNex 节点管理器 — 核心协调类，管理节点生命周期（注册、启动、停止、心跳）。
/// <para><b>基本生命周期：</b>
/// 1. 调用 RegisterAsync 向控制面注册节点（获取虚拟 IP 和节点令牌）
/// 2. 调用 StartAsync 启动节点（初始化 WireGuard、NAT 穿透、心跳流、Exit Node、Subnet Router）
/// 3. 通过 IsWireguardUp 属性检查运行状态
/// 4. 调用 StopAsync 停止节点</para>
/// <para><b>线程安全：</b>注册与启动操作通过 _operationLock（Semaphore）保证串行化。</para>
/// </summary>
public partial class NodeManager : INodeManager, IAsyncDisposable
{
    #region 注册

    /// <summary>
    /// Wipes the stored identity, token and address assignment, drops the coordination client and
    /// then calls RegisterAsync, so the node comes back with new keys and a server-chosen address.
    /// The cleared config is saved before registering. If RegisterAsync then fails, Node.Id and
    /// VirtualIp stay empty, and StartAsync refuses to start with its missing virtual IP error
    /// until a registration succeeds.
    /// </summary>
    public async Task ForceReRegisterAsync(string controlServerUrl, string? networkId = null, string? networkCode = null, string? userToken = null)
    {
        Serilog.Log.Information("Force re-registering node, generating new keys...");

        var config = _configService.Config;

        // 1. 删除本地旧密钥（指纹不一致需要重新生成）
        string oldNodeId = config.Node.Id;
        // Keys are deleted by node id, so deletion is skipped when no id was ever stored.
        if (!string.IsNullOrEmpty(oldNodeId))
        {
            await _keyManager.DeleteKeysAsync(oldNodeId);
            Serilog.Log.Information("Deleted keys of old node {NodeId}", oldNodeId);
        }

        // 2. 清除本地相关状态，强制重新注册
        config.Node.Id = string.Empty;
        config.Node.PrivateKey = string.Empty;
        config.Control.NodeToken = string.Empty;
        config.Control.RefreshToken = string.Empty;
        config.Control.TokenExpiresAt = null;
        // 清除 IP 分配信息，让服务器重新分配
        config.Network.VirtualIp = string.Empty;
        config.Network.Cidr = string.Empty;
        config.Network.VirtualIpv6 = string.Empty;
        config.Network.CidrV6 = string.Empty;
        // Ipv6Enabled is turned off together with the IPv6 address and prefix, so the flag does
        // not outlive the addresses it referred to.
        config.Network.Ipv6Enabled = false;
        config.Network.NetworkId = string.Empty;
        config.Network.LastNetworkCode = string.Empty;

        // 3. 断开之前的连接
        if (_coordinationClient != null)
        {
            try
            {
                // A failed disconnect is only logged; the field is nulled either way, so later
                // code creates a new client through the factory.
                await _coordinationClient.DisconnectAsync();
            }
            catch (Exception ex)
            {
                Serilog.Log.Warning(ex, "Error disconnecting old coordination client");
            }
            _coordinationClient = null;
        }

        // 4. 保存清除后的配置
        await _configService.SaveConfigAsync(config);

        // 5. 清除本地节点状态
        SetStatus(NodeStatus.Unspecified);

        // 6. 执行全新注册
        await RegisterAsync(controlServerUrl, networkId, networkCode, userToken);
    }
    #endregion

    #region 生命周期

    /// <summary>启动节点。
    /// 1. 检查 NodeToken 是否存在（缺失则尝试自动重新注册）
    /// 2. Pending 状态则进入等待授权轮询
    /// 3. 调用 StartCoreAsync 初始化 WireGuard + 心跳 + 网络服务</summary>
    public async Task StartAsync()
    {
        // 进入流程前先进行一次"注册状态自检"，避免出现 NodeToken 为空但状态仍为Authorized 的自相矛盾。
        await TryRepairMissingNodeTokenAsync(nameof(StartAsync));

        // Waits at most 60 seconds for the same lock TriggerStartCoreInBackground takes, so two
        // start paths never run StartCoreAsync at once. The lock is released only in the finally
        // below, which also covers the early returns, so it stays held for the whole of any
        // approval wait.
        if (!await _operationLock.WaitAsync(TimeSpan.FromSeconds(60)))
        {
            throw new InvalidOperationException("另一个注册或启动操作正在进行中，请稍后再试");
        }

        // ⚡ 关键：在操作锁保护范围内设置启动标记
        Volatile.Write(ref _isStarting, true);

        // Times the whole call, including any approval wait, for the start-async-total log line in
        // the finally.
        var startSw = Stopwatch.StartNew();
        try
        {
            // 记录"用户希望保持连接"意图，后台自动启动仅在该值为 1 时继续。
            Interlocked.Exchange(ref _userWantsConnected, 1);
            // ⚡ 重入检查：若 WireGuard 接口已启动，则本次 StartAsync 直接返回，不再重复创建接口。
            if (IsWireguardUp)
            {
                // Returning here still runs the finally, so the flag reset and the lock release
                // happen on this path too; _userWantsConnected was already set to 1 above.
                Serilog.Log.Information("NodeManager.StartAsync: WireGuard interface already up, skipping duplicate start. Current state={Status}", Status);
                return;
            }

            Serilog.Log.Information("Starting node...");

            // 初始化存储和服务
            await InitializeAsync();

            var config = _configService.Config;

            // 2. 检查配置
            if (string.IsNullOrEmpty(config.Control.ServerUrl))
            {
                throw new InvalidOperationException("控制平面服务器URL未配置。请先运行注册命令。");
            }

            if (string.IsNullOrEmpty(config.Network.VirtualIp))
            {
                throw new InvalidOperationException("虚拟IP未找到。请先运行注册命令。");
            }

            // The repair attempt ran before the lock. If the token is still empty, the status
            // drops to Unspecified before throwing, so a leftover Pending or Authorized state
            // cannot suggest a usable registration.
            if (string.IsNullOrEmpty(config.Control.NodeToken))
            {
                Serilog.Log.Warning("[StartAsync] NodeToken still empty after self-heal attempt (ServerUrl={Url}, NetworkId={NetworkId}, NetworkCode={NetworkCode}). "
                    + "Falling back to Unspecified so the GUI re-registers on next connect.",
                    config.Control.ServerUrl, config.Network?.NetworkId, config.Network?.LastNetworkCode);
                // 降级状态：避免残留的 Pending/Authorized 状态
                SetStatus(NodeStatus.Unspecified);
                // 抛出 InvalidOperationException，由 UI 提示用户重新注册
                throw new InvalidOperationException("本机节点令牌已丢失，需要重新注册后才能连接。"
                    + "请确认设置中的「网络 ID / 邀请码」已填写，然后再次点击连接。");
            }

            // 如果节点是Pending，先等待授权
            if (Status == NodeStatus.Pending)
            {
                // Pending 状态但本地已持久化了 NodeToken：先向服务端校准一次实际状态，
                // 避免授权已生效却仍停留在 Pending。
                if (!string.IsNullOrEmpty(config.Control.NodeToken))
                {
                    // Pending plus a stored token means the server knows this node. One status
                    // query, ended after 10 seconds or by the current stop token, can reveal an
                    // approval or rejection that happened while the client was not polling.
                    Serilog.Log.Information("[StartAsync] local state is Pending but NodeToken is non-empty, calibrating actual server state before deciding to wait for approval...");
                    try
                    {
                        // Linked to the current stop source when there is one; otherwise only the
                        // 10 second timer can end the sync.
                        using var syncCts = CancellationTokenSource.CreateLinkedTokenSource(_cancellationTokenSource?.Token ?? CancellationToken.None);
                        syncCts.CancelAfter(TimeSpan.FromSeconds(10));
                        await SyncStatusFromServerAsync(syncCts.Token).ConfigureAwait(false);
                    }
                    catch (OperationCanceledException)
                    {
                        // A timeout or any other failure is not fatal: the local Pending status
                        // stays and the approval wait below takes over.
                        Serilog.Log.Warning("[StartAsync] server state calibration timed out (10s), entering approval wait with local Pending state");
                    }
                    catch (Exception ex)
                    {
                        Serilog.Log.Warning(ex, "[StartAsync] failed to calibrate server state, entering approval wait with local Pending state");
                    }

                    if (Status == NodeStatus.Authorized)
                    {
                        Serilog.Log.Information("[StartAsync] server state is Authorized after calibration, starting Core directly, skipping approval wait");
                        // An approval found by calibration skips the polling loop entirely.
                        await StartCoreAsync(config);
                        return;
                    }

                    if (Status == NodeStatus.Rejected)
                    {
                        Serilog.Log.Warning("[StartAsync] server state is Rejected after calibration, not entering approval wait loop");
                        // Rejected ends the start without an error. The finally does not start the
                        // sync loop, because that only happens for Authorized or DisabledWaiting.
                        return;
                    }
                }

                Serilog.Log.Information("Node waiting for approval, entering approval-wait state...");
                SetStatus(NodeStatus.Pending);
                // Returns after authorization and core start, rejection, deletion or cancellation,
                // and StartAsync keeps _operationLock until then. A StartCoreAsync failure inside
                // it is caught by its generic handler, and polling goes on.
                await WaitForAuthorizationAsync(config);
                return;
            }

            // Token有效，直接启动
            await StartCoreAsync(config);
        }
        finally
        {
            // ⚡ 无论成功失败，清除启动标记
            Volatile.Write(ref _isStarting, false);
            Serilog.Log.Information("[ConnectTiming][Service] phase=start-async-total elapsedMs={Ms}", startSw.ElapsedMilliseconds);

            // 若 StartAsync 未能启动 WireGuard，但节点已处于 Authorized / DisabledWaiting 状态，
            // 确保后台状态同步循环继续兜底。
            if (!IsWireguardUp
                && !IsStarting
                && (Status == NodeStatus.Authorized
                    || Status == NodeStatus.DisabledWaiting)
                && Volatile.Read(ref _disposed) == 0)
            {
                // Runs only after _isStarting is cleared and when nothing brought the interface
                // up. An Authorized or DisabledWaiting node that failed or timed out here keeps a
                // background loop retrying instead of sitting idle, and a disposed manager is left
                // alone.
                EnsureAuthorizedStateSyncRunning();
            }

            // Released last, after the flags are final and the fallback loop is requested.
            _operationLock.Release();
        }
    }

    /// <summary>
    /// Runs StartCoreInternalAsync but waits at most 60 seconds for it. On timeout the task keeps
    /// running with only a logging continuation attached, and the sync and reconnect loops are
    /// started, so the caller can return while initialization finishes or fails in the background.
    /// Exceptions from the core task reach the caller only when it finishes within the limit.
    /// </summary>
    private async Task StartCoreAsync(ClientConfig config)
    {
        // 60 秒初始化超时：超时后保持连接中状态，由后台同步/重连循环继续重试。
        var coreTask = StartCoreInternalAsync(config);
        var initTimeout = TimeSpan.FromSeconds(60);
        // Snapshot of the current stop token; the core start may replace and cancel this source
        // while the wait is in progress.
        var stoppingToken = _cancellationTokenSource?.Token ?? CancellationToken.None;
        var delayCts = CancellationTokenSource.CreateLinkedTokenSource(stoppingToken);
        var waitSw = Stopwatch.StartNew();
        try
        {
            var delayTask = Task.Delay(initTimeout, delayCts.Token);
            var completed = await Task.WhenAny(coreTask, delayTask).ConfigureAwait(false);
            // The core start installs a new token source and cancels the old one itself; in that
            // case the wait continues on the new source for the rest of the limit.
            while (completed != coreTask
                && stoppingToken.IsCancellationRequested
                && _cancellationTokenSource is { IsCancellationRequested: false } currentCts
                && currentCts.Token != stoppingToken)
            {
                // Reached only when the wait ended because the captured token was cancelled while
                // a different, live source is now installed. That is what StartCoreInternalAsync's
                // token swap looks like, not a real stop. Example: the swap happens 2 seconds in,
                // so the wait goes on for 60 − 2 = 58 seconds on the new token, and the clamp
                // keeps an overrun from giving Task.Delay a negative time.
                stoppingToken = currentCts.Token;
                delayCts.Dispose();
                delayCts = CancellationTokenSource.CreateLinkedTokenSource(stoppingToken);
                var remaining = initTimeout - waitSw.Elapsed;
                if (remaining < TimeSpan.Zero)
                {
                    remaining = TimeSpan.Zero;
                }
                delayTask = Task.Delay(remaining, delayCts.Token);
                completed = await Task.WhenAny(coreTask, delayTask).ConfigureAwait(false);
            }
            // Still not the core task: either a real stop cancelled the current token or the full
            // 60 seconds ran out.
            if (completed != coreTask)
            {
                // 若外部已通过 Disconnect() / StopAsync() 发出停止信号，这里按正常路径退出
                if (stoppingToken.IsCancellationRequested)
                {
                    Serilog.Log.Information("[StartCoreAsync] Node stop requested during initialization, exiting wait early");
                    return;
                }

                Serilog.Log.Warning("[StartCoreAsync] WireGuard initialization did not complete within {Seconds}s. Staying in connecting state, background sync loop will retry", (int)initTimeout.TotalSeconds);

                // 记录超时后后台初始化的最终结果
                _ = coreTask.ContinueWith(t =>
                {
                    // The continuation observes the task's exception, so a late failure is logged
                    // instead of going unobserved.
                    if (t.IsFaulted)
                    {
                        Serilog.Log.Error(t.Exception, "[StartCoreAsync] 超时后的后台初始化最终失败");
                        return;
                    }
                    if (t.IsCompletedSuccessfully)
                    {
                        Serilog.Log.Information("[StartCoreAsync] background initialization eventually succeeded after timeout (_isWireguardUp should be true)");
                    }
                }, TaskScheduler.Default);

                EnsureAuthorizedStateSyncRunning();
                EnsureBackgroundReconnectRunning();
                return;
            }

            // Cancels the pending delay timer; awaiting the finished task then rethrows its
            // exception, if any, to the caller.
            delayCts.Cancel();
            await coreTask.ConfigureAwait(false);
        }
        finally
        {
            delayCts.Dispose();
        }
    }

    /// <summary>
    /// Does the actual bring-up in a fixed order: resolver cleanup, token check and refresh, a new
    /// stop source, keys, network services, interface, firewall, coordination client, DERP, peers,
    /// MagicDNS, traffic rules, exit node, subnet routing, background endpoint and config jobs,
    /// then the heartbeat stream. Most steps are awaited one by one, so a throw stops the sequence
    /// and leaves later services unstarted. NAT traversal, the DERP refresh and the two Task.Run
    /// jobs are not awaited.
    /// </summary>
    private async Task StartCoreInternalAsync(ClientConfig config)
    {
        // 重入守卫：同一时间只允许一个核心初始化流程运行
        if (Interlocked.CompareExchange(ref _coreInternalRunning, 1, 0) != 0)
        {
            // The guard flips _coreInternalRunning from 0 to 1. A second caller, such as an
            // earlier attempt still running after a timeout, returns at once without error. The
            // early return sits outside the try, so only the instance that set the flag resets it.
            Serilog.Log.Information("[StartCoreInternalAsync] another instance is running, skipping this one (a lingering task may still be finishing)");
            return;
        }

        try
        {
            // 提前清理残留的系统 DNS 解析配置
            try
            {
                // Cleanup failures are logged at debug level and never block the start.
                if (_magicDnsService != null)
                {
                    await _magicDnsService.CleanupStaleMacOSResolverAsync();
                    await _magicDnsService.CleanupStaleLinuxResolverAsync();
                }
            }
            catch (Exception ex)
            {
                Serilog.Log.Debug(ex, "Early resolver cleanup failed (not blocking startup)");
            }

            if (string.IsNullOrEmpty(config.Control.NodeToken))
            {
                throw new InvalidOperationException("节点令牌未找到。请先运行注册命令。");
            }

            // 令牌过期：先刷新，失败则保留原密钥自动重新注册
            var tokenExpiresAt = config.Control.TokenExpiresAt;
            // A null expiry counts as not expired. Otherwise a new coordination client replaces
            // the current one before the refresh, and if refreshing fails the node re-registers
            // with its existing keys. A failed re-registration ends the start with
            // InvalidOperationException: a false result throws it directly, and any other
            // exception is wrapped in one.
            if (tokenExpiresAt.HasValue && tokenExpiresAt.Value <= DateTime.UtcNow)
            {
                Serilog.Log.Information("Token expired, attempting refresh...");
                var refreshClient = await _coordinationClientFactory.CreateAndConnectWithFailoverAsync();
                await ReplaceCoordinationClientAsync(refreshClient);

                if (!await TryRefreshTokenAsync())
                {
                    Serilog.Log.Warning("Token refresh failed, attempting auto re-registration keeping original keys...");
                    try
                    {
                        if (!await TryAutoReRegisterAsync())
                        {
                            Serilog.Log.Error("Auto re-registration failed, run the register command manually");
                            throw new InvalidOperationException("令牌已过期且自动重新注册失败。请手动运行 register 命令。");
                        }
                        Serilog.Log.Information("Auto re-registration succeeded, continuing startup with new token");
                    }
                    catch (InvalidOperationException)
                    {
                        throw;
                    }
                    catch (Exception ex)
                    {
                        Serilog.Log.Error(ex, "Auto re-registration exception");
                        throw new InvalidOperationException("令牌已过期且自动重新注册异常。请手动运行 register 命令。", ex);
                    }
                }

                // Re-read after a successful refresh or re-registration, so the rest of the start
                // uses the current token from the config service.
                config = _configService.Config;
                Serilog.Log.Information("Token refresh/re-registration succeeded");
            }

            // 替换取消令牌源，并取消旧的后台任务
            var oldCts = _cancellationTokenSource;
            // Installs a new stop source before any service starts, then cancels the old one. That
            // ends background work tied to the previous start and is the swap StartCoreAsync's
            // wait loop detects. Every job and the heartbeat below use this new source.
            _cancellationTokenSource = new CancellationTokenSource();
            try
            {
                oldCts?.Cancel();
                oldCts?.Dispose();
            }
            catch (Exception ex)
            {
                Serilog.Log.Debug(ex, "StartCoreAsync: error disposing old CTS");
            }

            // The config's private key is filled from the key manager only when it is empty; a
            // non-empty config key is left as it is.
            var identity = await _keyManager.GenerateOrLoadKeysAsync();
            Serilog.Log.Debug("StartAsync: identity.PrivateKey length={Len}, config.Node.PrivateKey length={CfgLen}", identity.PrivateKey?.Length ?? 0, config.Node.PrivateKey?.Length ?? 0);

            // 配置中缺少私钥时，从密钥管理器补回并保存
            if (string.IsNullOrEmpty(config.Node.PrivateKey) && !string.IsNullOrEmpty(identity.PrivateKey))
            {
                config.Node.PrivateKey = identity.PrivateKey;
                await _configService.SaveConfigAsync(config);
                Serilog.Log.Debug("StartAsync: After save, config.Node.PrivateKey length={Len}", config.Node.PrivateKey?.Length ?? 0);
            }

            var coreSw = Stopwatch.StartNew();
            // The connect-timing lines report cumulative time since coreSw started, not per-phase
            // durations.
            await InitializeNetworkServicesAsync();
            Serilog.Log.Information("[ConnectTiming][Service] phase=init-network-services elapsedMs={Ms}", coreSw.ElapsedMilliseconds);

            await _networkManager.CreateInterfaceAsync(config.Network.VirtualIp, config.Network.Mtu);
            Serilog.Log.Information("[ConnectTiming][Service] phase=create-interface elapsedMs={Ms}", coreSw.ElapsedMilliseconds);

            Serilog.Log.Information("Interface created, configuring firewall rules...");
            // The cross-network route cache is reset before the firewall is configured for the new
            // interface.
            ResetCrossNetworkRouteCache("new interface created");
            await ConfigureFirewallAsync(config);
            Serilog.Log.Information("[ConnectTiming][Service] phase=configure-firewall elapsedMs={Ms}", coreSw.ElapsedMilliseconds);

            // NAT 穿透在后台初始化，不阻塞连接主路径
            Serilog.Log.Information("Firewall rules configured, moving NAT traversal initialization to background (not blocking the connection main path)...");
            // Not awaited: the start goes on while NAT traversal initializes.
            InitializeNatTraversalInBackgroundAsync(config);

            Serilog.Log.Information("Connecting to coordination server...");
            // An existing client, such as one created for the token refresh above or by the
            // approval wait, is reused; it gets the current node token either way.
            if (_coordinationClient == null)
            {
                _coordinationClient = await _coordinationClientFactory.CreateAndConnectWithFailoverAsync();
            }
            _coordinationClient.SetNodeToken(config.Control.NodeToken);
            Serilog.Log.Information("Coordination server connection completed (NetworkCidr={Cidr}, VirtualIp={Vip})", config.Network.Cidr, config.Network.VirtualIp);

            // 已缓存 DERP 服务器时跳过同步拉取，改为后台刷新
            if (config.Derp.Servers.Count > 0)
            {
                // With cached DERP servers the start goes on with them and refreshes in the
                // background; only an empty cache makes the start wait on the fetch.
                Serilog.Log.Information("[FastConnect] cached DERP servers present ({Count}), skipping synchronous fetch; background refresh scheduled", config.Derp.Servers.Count);
                RefreshDerpServersInBackgroundAsync(config);
            }
            else
            {
                await FetchAndApplyDerpServersAsync(config);
            }
            Serilog.Log.Information("[ConnectTiming][Service] phase=derp-fetch elapsedMs={Ms}", coreSw.ElapsedMilliseconds);

            Serilog.Log.Information("[DIAG] InitializeDerpAsync called with identity.PublicKey={PublicKey} (len={Len})", identity.PublicKey, identity.PublicKey?.Length ?? 0);
            await InitializeDerpAsync(config, identity);
            Serilog.Log.Information("[ConnectTiming][Service] phase=derp-init elapsedMs={Ms}", coreSw.ElapsedMilliseconds);

            InitializePeerConnectionManager();
            InitializeMagicDns();
            await InitializeMagicDnsAsync();

            _wireGuardService.SetTrafficRuleEngine(_trafficRuleEngine);
            Serilog.Log.Information("Traffic rule engine connected to WireGuard service");

            // 将 WireGuard 设备交给 Exit Node 服务
            if (_wireGuardService is WireGuardNETService wireGuardNetService)
            {
                // The interface name falls back to "lorronex" when none is configured. Without a
                // device, the exit node service gets no device handed to it.
                string interfaceName = config.Network.InterfaceName ?? "lorronex";
                // Only the userspace service exposes a device; the name defaults to lorronex. A
                // null device means the exit node service initializes without one. Kernel mode
                // only logs a warning, and any other service type gets neither.
                var device = wireGuardNetService.GetDevice(interfaceName);
                if (device != null)
                {
                    _exitNodeService.SetWireGuardDevice(device);
                    Serilog.Log.Information("WireGuard device connected to ExitNodeService for interface {InterfaceName}", interfaceName);
                }
            }
            else if (_wireGuardService is LinuxKernelWireGuardService)
            {
                Serilog.Log.Warning("ExitNode service operates with limited functionality in kernel WireGuard mode. Userspace packet injection/interception is not available; kernel handles packet forwarding natively.");
            }

            await _exitNodeService.InitializeAsync();
            _exitNodeService.OnAutoDisabledNotifyServerAsync = ClearServerExitNodeUsageAsync;

            // 子网路由失败不影响主连接
            try
            {
                // A missing or failing subnet router is logged, and the start continues.
                if (_subnetRouterService != null)
                {
                    await _subnetRouterService.InitializeAsync();
                    await _subnetRouterService.AdvertiseSubnetsAsync();
                }
                else
                {
                    Serilog.Log.Information("SubnetRouterService not configured, skipping subnet routing initialization");
                }
            }
            catch (Exception ex)
            {
                Serilog.Log.Warning(ex, "SubnetRouter failed to start (non-fatal), main connection continues");
            }

            // 延迟 1 秒后上报本地端点
            _ = Task.Run(async () =>
            {
                try
                {
                    // Both background jobs read _cancellationTokenSource when they run instead of
                    // capturing it here, so they use whichever source is installed at that moment.
                    if (_cancellationTokenSource == null)
                    {
                        return;
                    }
                    await Task.Delay(TimeSpan.FromSeconds(1), _cancellationTokenSource.Token);
                    await ReportEndpointsAsync();
                }
                catch (OperationCanceledException)
                {
                }
                catch (Exception ex)
                {
                    Serilog.Log.Warning(ex, "Failed to report endpoint info");
                }
            });

            // 启动时同步配置，最多重试 12 次，每次间隔 5 秒
            _ = Task.Run(async () =>
            {
                try
                {
                    if (_cancellationTokenSource == null)
                    {
                        return;
                    }

                    // Up to 12 attempts, with a 5 second wait after each failed one including the
                    // last. A sync that never succeeds ends after 12 tries and about 60 seconds of
                    // delay. The source is read again on every attempt, so a cancelled source
                    // stops the loop and a replaced one takes over.
                    for (int attempt = 1; attempt <= 12; attempt++)
                    {
                        var cts = _cancellationTokenSource;
                        if (cts == null || cts.IsCancellationRequested)
                        {
                            return;
                        }

                        if (await SyncConfigFromServerAsync())
                        {
                            return;
                        }

                        Serilog.Log.Information("Startup config sync not landed yet (attempt {Attempt}/12), retrying in 5s", attempt);
                        await Task.Delay(TimeSpan.FromSeconds(5), cts.Token);
                    }

                    Serilog.Log.Warning("Startup config sync did not land after 12 attempts; will rely on heartbeat change events or next reconnect");
                }
                catch (OperationCanceledException)
                {
                }
                catch (Exception ex)
                {
                    Serilog.Log.Warning(ex, "Failed to sync configuration at startup");
                }
            });

            Serilog.Log.Information("Starting heartbeat stream...");
            // A null call throws, which goes through the failure handler below, so the node is not
            // marked up.
            var heartbeatCall = _coordinationClient.StartHeartbeatAsync(_cancellationTokenSource.Token);
            if (heartbeatCall == null)
            {
                throw new InvalidOperationException("无法启动心跳流");
            }

            Serilog.Log.Information("Heartbeat stream created, initializing...");
            // Traffic stats and the rules hash are passed as delegates, not values.
            _heartbeatStream = new HeartbeatStream(
                heartbeatCall,
                config.Control.NodeToken,
                GetTrafficStatsForHeartbeat,
                () => _trafficRuleEngine.GetCurrentRulesHash(),
                VersionInfo.Version,
                VersionInfo.GetOsName(),
                VersionInfo.GetOsVersion());
            _heartbeatStream.HeartbeatDisconnected += OnHeartbeatDisconnected;

            StartTokenRefreshMonitor();
            InitializeOfflineMessageQueue();

            Serilog.Log.Information("Sending heartbeat...");
            // Not awaited: heartbeats keep sending on the new stop token. Each response is handed
            // to OnHeartbeatResponseReceived synchronously, and a completed task is returned.
            _heartbeatStream.StartSendingHeartbeatsAsync(GetAllEndpointsAsync, r => { OnHeartbeatResponseReceived(_heartbeatStream, r); return Task.CompletedTask; }, _cancellationTokenSource.Token);

            // Status becomes Authorized and the retry and auth-failure state is cleared before the
            // state subscription starts. If StartNodeStateSubscriptionAsync then throws, the
            // handler below sees Authorized and starts the sync loop.
            SetStatus(NodeStatus.Authorized);
            _retryCount = 0;
            _authenticationPermanentlyFailed = false;
            Volatile.Write(ref _authFailedFlag, 0);
            _offlineMessageQueue?.SetOnlineStatus(true);

            await StartNodeStateSubscriptionAsync(config);

            // 初始化期间节点被停止或释放时，不标记为已启动
            if (Volatile.Read(ref _disposed) != 0 || _isStopping)
            {
                // A stop or dispose during the awaits above leaves _isWireguardUp false, even
                // though the status is already Authorized.
                Serilog.Log.Warning("[StartCoreInternalAsync] initialization completed but node is stopping/disposed, not setting IsWireguardUp");
                return;
            }

            _wireguardUpSinceUtc = DateTime.UtcNow;
            _lastErrorMessage = null;
            Volatile.Write(ref _isWireguardUp, true);
            Interlocked.Exchange(ref _lastImmediatePeerSyncTicks, 0);
            TriggerImmediatePeerSync();
            EnsureAuthorizedStateSyncRunning();

            Serilog.Log.Information("Node started successfully");
        }
        catch (Exception ex) when (Volatile.Read(ref _disposed) == 0 && !_isStopping)
        {
            // The filter lets exceptions raised during stop or dispose pass without being logged
            // or recorded here. Otherwise the message goes to _lastErrorMessage and, for
            // Authorized or DisabledWaiting nodes, the sync loop is started before rethrowing.
            Serilog.Log.Error(ex, "[StartCoreInternalAsync] initialization failed, starting Authorized state sync loop as fallback retry");
            _lastErrorMessage = ex.Message;
            if (Status == NodeStatus.Authorized || Status == NodeStatus.DisabledWaiting)
            {
                EnsureAuthorizedStateSyncRunning();
            }
            throw;
        }
        finally
        {
            Interlocked.Exchange(ref _coreInternalRunning, 0);
        }
    }

    /// <summary>
    /// Polls the server by re-registering until the node is authorized, rejected or deleted, or the
    /// stop token is cancelled. Each cycle sleeps 30 seconds, or 120 while _isNodeDisabled is set,
    /// then sends a RegisterNodeRequest with the stored identity, endpoints and subnet settings. It
    /// applies the returned network info and acts on the returned status. Authorization saves the
    /// MagicDNS config and calls StartCoreAsync from inside the loop; most errors are logged, and
    /// the loop goes on.
    /// </summary>
    private async Task WaitForAuthorizationAsync(ClientConfig config)
    {
        // 若 CTS 不存在或已被取消，则重新创建
        var cts = _cancellationTokenSource;
        // A missing or cancelled source, as after an earlier stop, would end the wait immediately.
        // A new one is swapped in atomically, and the old one is disposed.
        if (cts == null || cts.IsCancellationRequested)
        {
            var newCts = new CancellationTokenSource();
            var oldCts = Interlocked.Exchange(ref _cancellationTokenSource, newCts);
            if (oldCts != null && oldCts != newCts)
            {
                try { oldCts.Dispose(); } catch (ObjectDisposedException) { }
            }
            cts = newCts;
        }
        var ct = cts.Token;
        Serilog.Log.Information("Waiting for admin approval of node authorization, re-registering every 30s, quick-syncing state every {QuickSec}s...", QuickStatusSyncIntervalSeconds);

        // 快速校准后台任务：每 QuickStatusSyncIntervalSeconds 秒向服务端同步一次状态，
        // 以便在 30s 注册轮询之前发现审批通过结果。
        var quickSyncCts = CancellationTokenSource.CreateLinkedTokenSource(ct);
        // A linked source lets the finally stop the quick loop without cancelling the main wait,
        // while cancelling the main wait stops both.
        var quickSyncTask = Task.Run(() => QuickStatusSyncLoopAsync(config, quickSyncCts.Token), quickSyncCts.Token);
        try
        {
            while (!ct.IsCancellationRequested)
            {
                // The delay comes first in each cycle. The first re-registration happens 30 or 120
                // seconds after entering, and every continue below also waits a full cycle.
                try
                {
                    // 禁用状态时，延长到120s后重新检查审批状态（管理员可能已重新激活节点）
                    await Task.Delay(TimeSpan.FromSeconds(_isNodeDisabled ? 120 : 30), ct);

                    // 使用保存的 token 重新注册（提交 IP/Endpoint 更新），服务端用 token 识别同一节点
                    if (_coordinationClient == null)
                    {
                        _coordinationClient = await _coordinationClientFactory.CreateAndConnectWithFailoverAsync();
                    }

                    var identity = await _keyManager.GenerateOrLoadKeysAsync();

                    // Stored config values win for platform and OS fields, and empty ones fall
                    // back to what the running system reports. IsSubnetRouter is true only when
                    // CollectSubnetRouterConfig succeeds and yields at least one CIDR, but the
                    // CIDRs it returns are copied into the request either way.
                    var request = new RegisterNodeRequest
                    {
                        NetworkId = config.Network.NetworkId,
                        NodeId = identity.NodeId,
                        PublicKey = identity.PublicKey,
                        Hostname = config.Node.Hostname,
                        Platform = !string.IsNullOrEmpty(config.Node.Platform) ? config.Node.Platform : GetPlatform(),
                        Version = VersionInfo.Version,
                        // 上报操作系统信息
                        OsName = !string.IsNullOrEmpty(config.Node.OsName) ? config.Node.OsName : VersionInfo.GetOsName(),
                        OsVersion = !string.IsNullOrEmpty(config.Node.OsVersion) ? config.Node.OsVersion : VersionInfo.GetOsVersion(),
                        // 上报客户端版本 (独立于服务器版本)
                        ClientVersion = VersionInfo.Version,
                        // 上报上一次使用的ClientKey
                        PreviousClientKey = config.Control.ClientKey ?? string.Empty,

                        // 子网路由配置
                        IsSubnetRouter = CollectSubnetRouterConfig(config, out var subnetCidrs) && subnetCidrs.Count > 0,
                        ManagesSubnetRoutes = config.Network.SubnetRouter.Managed,
                    };
                    // RegisterNodeRequest.SubnetCidrs 为 repeated string，只能内容赋值
                    foreach (var c in subnetCidrs) request.SubnetCidrs.Add(c);

                    // Local endpoints are attached, so each re-registration gives the server the
                    // current addresses.
                    var endpoints = await GetLocalEndpointsAsync();
                    request.Endpoints.AddRange(endpoints);

                    // 针对本次审批等待中的注册帧加一个 30s 绝对超时，
                    // 防止 RegisterNodeAsync 自身挂死导致整个等待循环被永久拖住。
                    using var regFrameCts = CancellationTokenSource.CreateLinkedTokenSource(ct);
                    regFrameCts.CancelAfter(TimeSpan.FromSeconds(30));
                    var response = await _coordinationClient.RegisterNodeAsync(request, regFrameCts.Token);

                    // 同步服务端分配的网络信息
                    await SyncNetworkInfoFromRegistrationResponseAsync(config, response, allowSave: true);

                    // 令牌存在时确保节点状态订阅在线
                    if (!string.IsNullOrEmpty(config.Control.NodeToken))
                    {
                        await StartNodeStateSubscriptionAsync(config);
                    }

                    // The server status is cast straight to the local NodeStatus enum, so this
                    // comparison relies on both enums sharing numeric values.
                    if ((NodeStatus)response.Status == NodeStatus.Authorized)
                    {
                        Serilog.Log.Information("Node authorized! Starting...");

                        // 保存 MagicDNS 配置
                        ApplyMagicDnsConfig(config, response.MagicDnsConfig);
                        // A failed save is only logged, and the node still starts with the
                        // in-memory config.
                        try
                        {
                            await _configService.SaveConfigAsync(config);
                        }
                        catch (Exception ex)
                        {
                            Serilog.Log.Warning(ex, "[WaitForAuth] failed to save configuration after Authorized");
                        }

                        // Status is set and the disabled flag cleared before StartCoreAsync. That
                        // call runs inside the try, so if it throws, the generic handler logs it
                        // and polling continues.
                        SetStatus(NodeStatus.Authorized);
                        // 节点任务成功恢复，清除禁用标记
                        _isNodeDisabled = false;
                        // 开始连接
                        await StartCoreAsync(config);
                        return;
                    }

                    if ((NodeStatus)response.Status == NodeStatus.Rejected)
                    {
                        Serilog.Log.Warning("Node authorization rejected");
                        SetStatus(NodeStatus.Rejected);
                        return;
                    }

                    // 仍未授权：继续下一轮检查
                    if (_isNodeDisabled)
                    {
                        Serilog.Log.Information("Node in disabled-wait mode, checking approval state every {Interval}s...", 120);
                    }
                    else
                    {
                        Serilog.Log.Information("Node still waiting for approval...");
                    }
                }
                catch (OperationCanceledException) when (ct.IsCancellationRequested)
                {
                    // Only a cancel of the main token ends the wait. A cancel while ct is still
                    // live comes from the 30 second register-frame timer and falls to the next
                    // handler.
                    Serilog.Log.Information("Approval wait canceled");
                    return;
                }
                catch (OperationCanceledException)
                {
                    // 30s 注册帧超时：不视为致命错误，继续下一轮轮询
                    Serilog.Log.Warning("RegisterNode frame timed out (30s deadline), continuing polling");
                }
                catch (RpcException ex) when (ex.StatusCode == StatusCode.PermissionDenied || ex.StatusCode == StatusCode.Unauthenticated)
                {
                    // The detail text decides the outcome: deleted ends the wait as Rejected, not
                    // found tries an automatic re-registration, disabled switches to the 120
                    // second cycle, and any other permission or authentication error just retries.
                    var detail = ex.Status.Detail ?? "";
                    var isDeleted = IsDeletedNodeErrorMsg(detail);
                    var isNodeNotFound = IsNodeNotFoundErrorMsg(detail);
                    var isDisabled = IsNodeDisabledErrorMsg(detail);

                    if (isDeleted)
                    {
                        Serilog.Log.Error("Node deleted by admin, stopping approval wait: {Message}", detail);
                        SetStatus(NodeStatus.Rejected);
                        return;
                    }

                    // 节点在服务端不存在时：尝试自动重新注册，然后继续等待循环
                    if (isNodeNotFound)
                    {
                        Serilog.Log.Warning("Node does not exist on server (server DB may have been reset), attempting auto re-registration: {Message}", detail);
                        try
                        {
                            if (await TryAutoReRegisterAsync())
                            {
                                Serilog.Log.Information("Auto re-registration succeeded, continuing approval wait loop");
                                // Both outcomes go back to the top of the loop, whose delay spaces
                                // out re-registration attempts.
                                continue; // 用新 token 继续等待
                            }
                            Serilog.Log.Warning("Auto re-registration failed, retrying approval wait in {Delay}s", _isNodeDisabled ? 120 : 30);
                        }
                        catch (Exception regEx)
                        {
                            Serilog.Log.Warning(regEx, "Auto re-registration exception, continuing approval wait loop");
                        }
                        continue;
                    }

                    // 节点被禁用时，不退出等待循环，继续每2分钟检查一次
                    if (isDisabled)
                    {
                        if (!_isNodeDisabled)
                        {
                            Serilog.Log.Warning("Node disabled by admin, entering low-frequency wait mode (will continue checking approval state once admin enables it)");
                            // Entered only on the first disabled error; while already disabled,
                            // the loop just continues.
                            EnterDisabledWaitingMode();
                        }
                        continue;
                    }

                    // 其他认证错误也继续等待
                    Serilog.Log.Warning(ex, "Authentication error, retrying in {Delay}s", _isNodeDisabled ? 120 : 30);
                }
                catch (Exception ex)
                {
                    Serilog.Log.Warning(ex, "Failed to check authorization state, retrying in {Delay}s", _isNodeDisabled ? 120 : 30);
                }
            }
        }
        finally
        {
            // 退出等待时终止快速校准后台任务
            try { quickSyncCts.Cancel(); } catch { }
            // The quick loop is cancelled and awaited before its source is disposed, so it never
            // runs against a disposed token; its own errors are logged at debug level.
            try { await quickSyncTask.ConfigureAwait(false); } catch (OperationCanceledException) { } catch (Exception qex) { Serilog.Log.Debug(qex, "[WaitForAuth] exception on quick sync loop exit (does not affect main flow)"); }
            quickSyncCts.Dispose();
        }
    }

    /// <summary>
    /// Runs beside WaitForAuthorizationAsync and queries server status every
    /// QuickStatusSyncIntervalSeconds, so an approval is noticed between the slower re-registration
    /// cycles. It exits when the status is no longer Pending or the token is empty, on
    /// cancellation, or after handing an Authorized node to TriggerStartCoreInBackground. Other
    /// errors are logged and retried on the next interval.
    /// </summary>
    private async Task QuickStatusSyncLoopAsync(ClientConfig config, CancellationToken cancellationToken)
    {
        while (!cancellationToken.IsCancellationRequested)
        {
            try
            {
                await Task.Delay(TimeSpan.FromSeconds(QuickStatusSyncIntervalSeconds), cancellationToken).ConfigureAwait(false);
            }
            catch (OperationCanceledException)
            {
                break;
            }

            // 只有当本地仍处于 Pending 且 Token 已存在时才需要快速校准
            if (Status != NodeStatus.Pending)
            {
                return;
            }
            if (string.IsNullOrEmpty(config.Control.NodeToken))
            {
                return;
            }

            try
            {
                if (await SyncStatusFromServerAsync(cancellationToken).ConfigureAwait(false))
                {
                    Serilog.Log.Debug("[WaitForAuth:QuickSync] synced server state: {Status}", RegistrationStatus);
                }

                // 审批通过 + 状态已写入本地后，立即触发 WireGuard 启动，
                // 不依赖下一次 30s 注册轮询。
                if (Status == NodeStatus.Authorized
                    && !IsWireguardUp
                    && !IsStarting
                    && Volatile.Read(ref _disposed) == 0)
                {
                    Serilog.Log.Information("[WaitForAuth:QuickSync] quick sync detected Authorized, triggering StartCoreAsync");
                    // The start runs on its own task, so the loop can break at once; cancelling
                    // this loop from WaitForAuthorizationAsync's finally does not cancel that
                    // task.
                    TriggerStartCoreInBackground();
                    break;
                }
            }
            catch (OperationCanceledException)
            {
                break;
            }
            catch (Exception qex)
            {
                Serilog.Log.Debug(qex, "[WaitForAuth:QuickSync] quick sync failed, retrying in {Sec}s", QuickStatusSyncIntervalSeconds);
            }
        }
    }

    /// <summary>在后台异步触发 StartCoreAsync（用于快速校准检测到 Authorized 后）。
    /// 不阻塞调用方；节点正在释放或用户已主动断开时直接返回。
    /// 先获取 _operationLock（有超时）防止与其他启动路径并发执行 StartCoreAsync。</summary>
    private void TriggerStartCoreInBackground()
    {
        if (Volatile.Read(ref _disposed) != 0)
        {
            return;
        }

        if (!UserWantsConnected)
        {
            Serilog.Log.Debug("[TriggerStartCore] user explicitly disconnected (UserWantsConnected=false), skipping WireGuard auto start");
            return;
        }

        // While StartAsync is still inside WaitForAuthorizationAsync, it holds _operationLock, so
        // this task waits for that path to release it and gives up after 60 seconds.
        _ = Task.Run(async () =>
        {
            try
            {
                // 尝试获取 _operationLock，超时则放弃
                if (!await _operationLock.WaitAsync(TimeSpan.FromSeconds(60)).ConfigureAwait(false))
                {
                    Serilog.Log.Warning("[TriggerStartCore] _operationLock acquisition timed out (another operation in progress), skipping this trigger");
                    return;
                }

                try
                {
                    // 获取锁后再次检查状态（可能另一条路径已完成启动）
                    if (IsWireguardUp || IsStarting || Volatile.Read(ref _disposed) != 0)
                    {
                        // The check is repeated under the lock because another path may have
                        // started the core while this task waited.
                        Serilog.Log.Debug("[TriggerStartCore] post-lock check: IsWireguardUp={Up} IsStarting={Starting}, skipping", IsWireguardUp, IsStarting);
                        return;
                    }

                    // Set here, as StartAsync does, so status checks elsewhere treat this path as
                    // a start in progress; the inner finally clears it whatever StartCoreAsync
                    // does.
                    Volatile.Write(ref _isStarting, true);

                    try
                    {
                        await StartCoreAsync(_configService.Config).ConfigureAwait(false);
                    }
                    finally
                    {
                        Volatile.Write(ref _isStarting, false);
                    }
                }
                finally
                {
                    _operationLock.Release();
                }
            }
            catch (Exception ex)
            {
                // A StartCoreAsync exception passes through both finally blocks first, so the lock
                // is already released when this handler starts the fallback sync loop.
                Serilog.Log.Error(ex, "[TriggerStartCore] failed to trigger StartCoreAsync in background");
                Volatile.Write(ref _isStarting, false);
                // 异常中断也确保补偿同步循环重新启动
                EnsureAuthorizedStateSyncRunning();
            }
        });
    }
    #endregion
}
