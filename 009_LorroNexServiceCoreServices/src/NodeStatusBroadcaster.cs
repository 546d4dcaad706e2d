/*
 * Pushes node connection status to in-process subscribers as a hosted background service. After
 * loading configuration once, a 500 ms timer builds a StatusEventDto from the node manager's
 * runtime flags and the current client config. It hashes the fields that matter and writes the
 * snapshot to every subscriber channel only when that hash differs from the last one pushed.
 * Subscribe creates a bounded channel, registers it and seeds it with an immediate snapshot;
 * Unsubscribe completes it. The same snapshot builder serves API pulls, and it retries
 * configuration loading synchronously for as long as the start-up load has not succeeded.
 */
using System.Collections.Concurrent;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Channels;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;
using LorroNex.Client.Models.Config;
using LorroNex.Client.Services;
using LorroNex.Shared.Models.Common;
using LorroNex.Client.Core.Infrastructure;

namespace LorroNex.Service.Core.Services;

/// <summary>
/// 状态推送广播器。
/// - 周期采样状态；
/// - hash 变化检测：状态变更才推送（由此定时器周期频率决定，无需用户交互）；
/// - 订阅者管理（Channel，慢订阅者用 Drop-Oldest 背压不拖累快者）。
/// </summary>
public sealed class NodeStatusBroadcaster : BackgroundService
{
    /// <summary>
    /// Also bounds how long a state change can wait before it is pushed.
    /// </summary>
    public static readonly TimeSpan TickInterval = TimeSpan.FromMilliseconds(500);

    /// <summary>
    /// Resolved optionally. When null, every snapshot reports "disconnected" and false runtime
    /// flags.
    /// </summary>
    private readonly INodeManager? _nodeManager;
    private readonly IConfigService _configService;
    private readonly ILogger<NodeStatusBroadcaster> _logger;

    /// <summary>
    /// Used as a concurrent set of channels; the byte values carry no meaning.
    /// </summary>
    private readonly ConcurrentDictionary<Channel<StatusEventDto>, byte> _subscribers = new();
    /// <summary>
    /// Starts empty while a computed hash is always 16 hex characters, so the first tick that has
    /// subscribers always pushes.
    /// </summary>
    private string _lastHash = string.Empty;
    private readonly object _hashLock = new();
    private readonly object _configPreloadLock = new();
    /// <summary>
    /// Volatile so the unlocked checks here and in BuildSnapshot see a reset made on another thread
    /// after a failed load.
    /// </summary>
    private volatile bool _configPreloadAttempted;
    /// <summary>
    /// 0 means idle and 1 means a tick is running; it is only switched through Interlocked and
    /// Volatile.
    /// </summary>
    private int _isTicking = 0;

    public NodeStatusBroadcaster(System.IServiceProvider serviceProvider, IConfigService configService, ILogger<NodeStatusBroadcaster> logger)
    {
        // GetService rather than constructor injection, so a missing registration yields null
        // instead of a resolution failure.
        _nodeManager = serviceProvider.GetService<INodeManager>();
        _configService = configService;
        _logger = logger;
    }

    /// <summary>订阅状态流。返回一个只读 ChannelReader（调用方自行消费，通过 Unsubscribe 取消）。</summary>
    public ChannelReader<StatusEventDto> Subscribe()
    {
        // With capacity 64 and DropOldest, TryWrite never blocks; a reader that falls behind loses
        // its oldest snapshots. SingleReader means each returned reader must be consumed by one
        // reader at a time.
        var channel = Channel.CreateBounded<StatusEventDto>(new BoundedChannelOptions(64)
        {
            SingleReader = true,
            SingleWriter = false,
            AllowSynchronousContinuations = false,
            FullMode = BoundedChannelFullMode.DropOldest
        });
        _subscribers[channel] = 0;

        // 立即发送一次当前状态（新订阅者无需等下次 tick）
        var current = BuildSnapshot();
        // This initial snapshot is not hashed and does not update _lastHash, so it does not change
        // what other subscribers receive.
        channel.Writer.TryWrite(current);

        return channel.Reader;
    }

    /// <summary>取消订阅：关闭 Channel 的 Writer 端(配对 TryComplete),让此前 Subscribe 返回的 ChannelReader 可见关闭。</summary>
    public bool Unsubscribe(ChannelReader<StatusEventDto> reader)
    {
        // Matches by reader reference with a linear scan. It returns true even if a concurrent
        // call removed the entry first, and only the caller whose TryRemove succeeds completes the
        // writer. An unknown reader returns false.
        foreach (var kvp in _subscribers)
        {
            if (kvp.Key.Reader == reader)
            {
                if (_subscribers.TryRemove(kvp.Key, out _))
                {
                    kvp.Key.Writer.TryComplete();
                }

                return true;
            }
        }

        return false;
    }

    protected override async Task ExecuteAsync(CancellationToken stoppingToken)
    {
        _logger.LogInformation("NodeStatusBroadcaster started, tick interval {Ms}ms", (int)TickInterval.TotalMilliseconds);

        // KISS:启动期先等 IConfigService 加载好配置,
        //     后续快照刷新直接读取 IConfigService.Config 的最新值。
        await PreloadConfigAsync(stoppingToken).ConfigureAwait(false);

        // 同步 tick 定时器:使用普通 Timer(非 PeriodicTimer),Tick 回调同步执行
        var timer = new Timer(_ => OnTick(), null, TickInterval, TickInterval);
        // The first tick fires 500 ms after preload finishes. The infinite delay keeps
        // ExecuteAsync pending until the stopping token cancels.
        try
        {
            // 保活到应用程序正常关闭
            await Task.Delay(Timeout.Infinite, stoppingToken).ConfigureAwait(false);
        }
        catch (OperationCanceledException) when (stoppingToken.IsCancellationRequested)
        {
            // 正常退出生命周期令牌
        }
        finally
        {
            // Stops further callbacks; a tick already running may still finish afterwards.
            timer?.Dispose();
        }
    }

    /// <summary>
    /// 启动期一次性预加载客户端配置。
    /// KISS: 本类不订阅 IConfigService.ConfigReloaded,
    ///       后续快照刷新直接读取 IConfigService.Config 的最新值;
    ///       失败仅发 Debug 日志,并重置预加载标记以便兜底重试。
    /// </summary>
    private async Task PreloadConfigAsync(CancellationToken stoppingToken)
    {
        // Unlocked fast path. The locked re-check lets only one concurrent caller proceed to
        // InitializeAsync.
        if (_configPreloadAttempted)
        {
            return;
        }

        lock (_configPreloadLock)
        {
            if (_configPreloadAttempted)
            {
                return;
            }

            // 标记已尝试,防止并发重入
            _configPreloadAttempted = true;
        }

        try
        {
            await _configService.InitializeAsync(stoppingToken).ConfigureAwait(false);
        }
        catch (Exception ex)
        {
            _logger.LogDebug(ex, "NodeStatusBroadcaster startup config preload failed, will retry as fallback during ticks");
            // Resetting the flag makes BuildSnapshot attempt the load again, synchronously, on its
            // next call.
            _configPreloadAttempted = false; // 允许快照构建时的兜底重试
        }
    }

    /// <summary>周期回调：采样 → 发布到所有订阅者（hash 变化才推）。</summary>
    private void OnTick()
    {
        // 防止 tick 重入(上一个 tick 仍在执行)
        if (Interlocked.CompareExchange(ref _isTicking, 1, 0) != 0)
        {
            return;
        }

        try
        {
            // With no subscribers nothing is built, so _lastHash keeps its old value; a new
            // subscriber still gets its own snapshot from Subscribe.
            if (_subscribers.IsEmpty)
            {
                return;
            }

            var snapshot = BuildSnapshot();
            var hash = ComputeHash(snapshot);
            // Compares and records the hash as one step, so two snapshots with the same hash
            // cannot both be pushed.
            lock (_hashLock)
            {
                if (hash == _lastHash)
                {
                    return;
                }

                _lastHash = hash;
            }

            // Iterates the live dictionary, so a channel added or removed during the loop may or
            // may not receive this snapshot. TryWrite on a completed channel simply returns false.
            foreach (var kvp in _subscribers)
            {
                // Channel 为 drop-oldest，慢订阅者不拖累快者
                kvp.Key.Writer.TryWrite(snapshot);
            }
        }
        catch (Exception ex)
        {
            // Exceptions are swallowed so the timer keeps firing, and the finally block always
            // clears the reentry flag.
            _logger.LogDebug(ex, "NodeStatusBroadcaster.OnTick exception (does not affect next tick)");
        }
        finally
        {
            Volatile.Write(ref _isTicking, 0);
        }
    }

    /// <summary>
    /// 公开方法:构建当前状态快照,供 API 拉取时使用。
    /// 使用同样的构建逻辑,保证快照数据一致性。
    /// </summary>
    public StatusEventDto BuildSnapshotForApi() => BuildSnapshot();

    /// <summary>
    /// 构建状态快照,读取 INodeManager 状态字段 + ClientConfig 节点/网络配置。
    /// state 字段规则(按顺序匹配):
    ///   INodeManager 不可用 → disconnected
    ///   IsStopping → disconnecting
    ///   IsNodeDeleted/IsNodeDisabled → deleted/disabled
    ///   !UserWantsConnected → disconnected
    ///   RegistrationStatus==Pending → pending
    ///   RegistrationStatus==Rejected → rejected
    ///   IsStarting && 配置中无节点 ID/虚拟 IP → connecting
    ///   配置中无节点 ID/虚拟 IP → disconnected
    ///   RegistrationStatus==Authorized && IsWireguardUp → connected
    ///   RegistrationStatus==Authorized → connecting
    ///   默认 → disconnected
    /// </summary>
    private StatusEventDto BuildSnapshot()
    {
        // 启动期预加载可能尚未成功,这里以 try 兜底再同步读一次,否则回退 DTO 空值。
        // 不订阅 IConfigService 事件,每次直接读 IConfigService.Config 保证实时性。
        if (!_configPreloadAttempted)
        {
            // Blocks on the async load. This path never sets the flag, so every snapshot retries
            // until a PreloadConfigAsync call succeeds; a failure keeps whatever Config already
            // holds.
            try { _configService.InitializeAsync(default).GetAwaiter().GetResult(); } catch { /* 兜底：失败时沿用当前配置 */ }
        }

        var cfg = _configService.Config;
        var nm = _nodeManager;

        // "Connected" here only means the config holds both a node ID and a virtual IP, not that a
        // tunnel is live.
        var isConnected = !string.IsNullOrEmpty(cfg?.Node?.Id) &&
                          !string.IsNullOrEmpty(cfg?.Network?.VirtualIp);

        // Arms are tested top to bottom. Example: a manager with UserWantsConnected true,
        // Authorized status, IsWireguardUp false, and a config that has both ID and IP skips every
        // earlier arm and yields "connecting". With the tunnel up it yields "connected".
        var state = nm switch
        {
            null => "disconnected",
            { IsStopping: true } => "disconnecting",
            { IsNodeDeleted: true } => "deleted",
            { IsNodeDisabled: true } => "disabled",
            _ when !nm.UserWantsConnected => "disconnected",
            { RegistrationStatus: LorroNex.Shared.Models.Common.NodeRegistrationStatus.Pending } => "pending",
            { RegistrationStatus: LorroNex.Shared.Models.Common.NodeRegistrationStatus.Rejected } => "rejected",
            { IsStarting: true } when !isConnected => "connecting",
            _ when !isConnected => "disconnected",
            { RegistrationStatus: LorroNex.Shared.Models.Common.NodeRegistrationStatus.Authorized, IsWireguardUp: true } => "connected",
            { RegistrationStatus: LorroNex.Shared.Models.Common.NodeRegistrationStatus.Authorized } => "connecting",
            _ => "disconnected"
        };

        // Missing config sections become empty strings, except VirtualIpv6 and WireGuardMode,
        // which stay null.
        var snapshot = new StatusEventDto
        {
            State = state,
            NodeId = cfg?.Node?.Id ?? string.Empty,
            Hostname = cfg?.Node?.Hostname ?? string.Empty,
            VirtualIp = cfg?.Network?.VirtualIp ?? string.Empty,
            VirtualIpv6 = cfg?.Network?.VirtualIpv6,
            // nm.RegistrationStatus 为内存中的注册状态（默认 NotRegistered）,与 cfg.Node.RegistrationStatus 独立。
            RegistrationStatus = NodeRegistrationStatusMapper.ToWireString(nm?.RegistrationStatus ?? LorroNex.Shared.Models.Common.NodeRegistrationStatus.NotRegistered),
            ServerUrl = cfg?.Control?.ServerUrl ?? string.Empty,
            InterfaceName = cfg?.Network?.InterfaceName ?? string.Empty,
            WireGuardMode = cfg?.Network?.WireGuardModeString,
            IsWireguardUp = nm?.IsWireguardUp ?? false,
            IsStarting = nm?.IsStarting ?? false,
            IsStopping = nm?.IsStopping ?? false,
            IsNodeDisabled = nm?.IsNodeDisabled ?? false,
            IsNodeDeleted = nm?.IsNodeDeleted ?? false,
            TimestampUtc = DateTime.UtcNow
        };

        // OS 信息：优先从 config 读取，若为空则从本机读取
        snapshot.OsName = !string.IsNullOrEmpty(cfg?.Node?.OsName) ? cfg.Node.OsName : VersionInfo.GetOsName();
        snapshot.OsVersion = !string.IsNullOrEmpty(cfg?.Node?.OsVersion) ? cfg.Node.OsVersion : VersionInfo.GetOsVersion();
        // Platform falls back to the local OS name lower-cased, not to a separate platform value.
        snapshot.Platform = !string.IsNullOrEmpty(cfg?.Node?.Platform) ? cfg.Node.Platform : VersionInfo.GetOsName().ToLowerInvariant();
        snapshot.ClientVersion = VersionInfo.Version;

        // 统一:提供连接起始时间、错误消息
        snapshot.ConnectedSince = nm?.IsWireguardUp == true ? nm.WireguardUpSinceUtc == DateTime.MinValue ? null : nm.WireguardUpSinceUtc : null;
        // ConnectedSince above is null unless the tunnel is up and WireguardUpSinceUtc is not
        // MinValue. ErrorMessage is copied as is and is null without a node manager.
        snapshot.ErrorMessage = nm?.LastErrorMessage;

        return snapshot;
    }

    /// <summary>
    /// 计算状态快照 hash，用于状态变更检测。
    /// state 是聚合字段,只比较 state 无法捕获 RegistrationStatus/NodeId 等单独变化,
    /// 因此对外状态字段逐一参与 hash。排除易波动字段 TimestampUtc。
    /// </summary>
    private static string ComputeHash(StatusEventDto s)
    {
        // Fields are joined with '|'. Hostname, ServerUrl, InterfaceName, VirtualIpv6,
        // WireGuardMode, the OS fields, ClientVersion and ConnectedSince are left out, so a change
        // in those alone never triggers a push. The 8 bytes kept from the 20-byte SHA-1 become 16
        // hex characters.
        var sb = new StringBuilder();
        sb.Append(s.State).Append('|');
        sb.Append(s.RegistrationStatus).Append('|');
        sb.Append(s.IsWireguardUp).Append('|');
        sb.Append(s.IsStarting).Append('|');
        sb.Append(s.IsStopping).Append('|');
        sb.Append(s.IsNodeDisabled).Append('|');
        sb.Append(s.IsNodeDeleted).Append('|');
        sb.Append(s.NodeId).Append('|');
        sb.Append(s.VirtualIp).Append('|');
        sb.Append(s.ErrorMessage ?? string.Empty);
        // 仅取前 8 字节
        return Convert.ToHexString(SHA1.HashData(Encoding.UTF8.GetBytes(sb.ToString())), 0, 8);
    }

    public override void Dispose()
    {
        // Completes every subscriber's writer so their readers observe the end, then clears the
        // set before the base class stops the service.
        foreach (var kvp in _subscribers)
        {
            try { kvp.Key.Writer.TryComplete(); } catch { }
        }
        _subscribers.Clear();
        base.Dispose();
    }
}
