/*
 * Tracks connection health from callbacks rather than a timer. Callers report success, failure,
 * disconnect and recovery, and the class keeps an active flag, the last success time and a
 * consecutive-failure count, raising events on disconnect and recovery. StartAsync creates a
 * cancellation source linked to the caller's token and starts a background reconnect task on it. A
 * disconnect starts another one unless one is already running or the object is disposed.
 * DisposeAsync cancels that source, awaits the task from StartAsync, then disposes the source.
 */
using Serilog;
using LorroNex.Coordination.V1;
using IConfigService = LorroNex.Client.Services.IConfigService;
using ICoordinationClientFactory = LorroNex.Client.Services.ICoordinationClientFactory;

namespace LorroNex.Client.Core.Services.Core.SubServices;

public sealed class HeartbeatCoordinator : IHeartbeatCoordinator, IAsyncDisposable
{
    private readonly IConfigService _configService;
    private readonly ICoordinationClientFactory _coordinationClientFactory;
    /// <summary>
    /// Created by StartAsync, shared by both reconnect task launches, and nulled by DisposeAsync.
    /// </summary>
    private CancellationTokenSource? _cts;
    private Task? _backgroundReconnectTask;
    /// <summary>
    /// Keeps a second reconnect task from starting while one launched by
    /// EnsureBackgroundReconnectRunning is still running; it is cleared in that task's finally
    /// block.
    /// </summary>
    private bool _isReconnecting;
    private bool _disposed;

    public bool IsActive { get; private set; }
    public DateTime? LastSuccessAt { get; private set; }
    public int ConsecutiveFailures { get; private set; }

    public event Action<string>? OnDisconnected;
    public event Action? OnRecovered;

    private readonly object _stateLock = new();

    public HeartbeatCoordinator(IConfigService configService, ICoordinationClientFactory coordinationClientFactory)
    {
        _configService = configService ?? throw new ArgumentNullException(nameof(configService));
        _coordinationClientFactory = coordinationClientFactory ?? throw new ArgumentNullException(nameof(coordinationClientFactory));
    }

    /// <summary>
    /// A call while already active returns at once, without creating a new source or task.
    /// </summary>
    public async Task StartAsync(CancellationToken ct = default)
    {
        lock (_stateLock)
        {
            if (IsActive)
            {
                return;
            }

            _cts = CancellationTokenSource.CreateLinkedTokenSource(ct);
        }

        Log.Information("HeartbeatCoordinator: starting...");

        // HeartbeatCoordinator 由状态回调驱动（RecordSuccess/RecordFailure/NotifyDisconnected 等），
        // 不运行独立的周期心跳循环。
        IsActive = true;
        // Starting counts as a success, so the streak starts at 0 and LastSuccessAt is set to now.
        LastSuccessAt = DateTime.UtcNow;
        ConsecutiveFailures = 0;

        // 后台重连任务使用 _cts.Token（而非调用方 ct），确保 DisposeAsync 的 _cts.Cancel() 能真正通知该任务退出。
        var token = _cts.Token;
        _backgroundReconnectTask = Task.Run(() => BackgroundReconnectLoopAsync(token), token);
    }

    public void RecordSuccess()
    {
        LastSuccessAt = DateTime.UtcNow;
        ConsecutiveFailures = 0;
    }

    public void RecordFailure()
    {
        // A failure only grows the streak; it does not clear IsActive or raise any event.
        ConsecutiveFailures++;
    }

    public void NotifyDisconnected(string reason)
    {
        IsActive = false;
        // A disconnect also counts toward the streak, e.g. two RecordFailure calls and then a
        // disconnect give 3.
        ConsecutiveFailures++;
        Log.Warning("HeartbeatCoordinator: disconnected ({Reason}), consecutive failures={Count}", reason, ConsecutiveFailures);
        OnDisconnected?.Invoke(reason);
        EnsureBackgroundReconnectRunning();
    }

    public void NotifyRecovered()
    {
        // The log line fires only on the inactive-to-active change, but OnRecovered and the streak
        // reset happen on every call.
        if (!IsActive)
        {
            IsActive = true;
            Log.Information("HeartbeatCoordinator: recovered");
        }
        LastSuccessAt = DateTime.UtcNow;
        ConsecutiveFailures = 0;
        OnRecovered?.Invoke();
    }

    private void EnsureBackgroundReconnectRunning()
    {
        if (_isReconnecting || _disposed)
        {
            return;
        }
        // The flag is set before Task.Run, so a second disconnect arriving immediately sees it and
        // returns.
        _isReconnecting = true;
        // 复用 StartAsync 中的 _cts（若尚未启动则退回 None），使 DisposeAsync 能取消该任务。
        var token = _cts?.Token ?? CancellationToken.None;
        _ = Task.Run(async () =>
        {
            try
            {
                await BackgroundReconnectLoopAsync(token);
            }
            finally
            {
                _isReconnecting = false;
            }
        }, token);
    }

    private Task BackgroundReconnectLoopAsync(CancellationToken ct)
    {
        return Task.CompletedTask;
    }

    /// <summary>
    /// Repeated calls return at once because of _disposed; that flag also stops later disconnects
    /// from starting new reconnect tasks.
    /// </summary>
    public async ValueTask DisposeAsync()
    {
        if (_disposed)
        {
            return;
        }
        _disposed = true;

        try
        {
            _cts?.Cancel();
        }
        catch { }

        if (_backgroundReconnectTask != null)
        {
            try
            {
                // Cancellation is the expected way this task ends; other exceptions are logged at
                // debug level so disposal itself does not throw.
                await _backgroundReconnectTask.ConfigureAwait(false);
            }
            catch (OperationCanceledException)
            {
            }
            catch (Exception ex)
            {
                Log.Debug(ex, "HeartbeatCoordinator: background reconnect task ended");
            }
        }

        _cts?.Dispose();
        _cts = null;
    }
}
