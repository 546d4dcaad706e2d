using Microsoft.Extensions.Logging;

namespace LorroNex.Gui.Core.Services;

/// <summary>
/// Shared state keeping of the Windows SCM and macOS launchd controllers: the state comes from a
/// command-line query, re-run every 2 s once the monitor is started.
/// </summary>
public abstract class PolledServiceController : ISystemServiceController, IDisposable
{
    protected const int CommandTimeoutMs = 15_000;

    private readonly ILogger _logger;
    private volatile SystemServiceState _state = SystemServiceState.Unknown;
    private CancellationTokenSource? _monitorCts;

    protected PolledServiceController(ILogger logger)
    {
        _logger = logger;
    }

    public abstract string ServiceName { get; }
    public SystemServiceState State => _state;
    public bool IsInstalled => _state is not (SystemServiceState.Unknown or SystemServiceState.NotInstalled);
    public bool IsRunning => _state == SystemServiceState.Running;

    public event EventHandler<SystemServiceState>? StateChanged;

    /// <summary>Asks the OS for the current state; Unknown when the OS tool cannot be run.</summary>
    protected abstract SystemServiceState QueryState();
    protected abstract bool Install(string binPath);
    protected abstract bool Uninstall();
    protected abstract bool Start();
    protected abstract bool Stop();

    public bool QueryStatePublic()
    {
        UpdateState(QueryState());
        return IsInstalled;
    }

    public void EnsureMonitorRunning()
    {
        if (_monitorCts != null)
            return;
        _monitorCts = new CancellationTokenSource();
        var token = _monitorCts.Token;
        _ = Task.Run(async () =>
        {
            while (!token.IsCancellationRequested)
            {
                QueryStatePublic();
                try { await Task.Delay(TimeSpan.FromSeconds(2), token); }
                catch (OperationCanceledException) { break; }
            }
        }, token);
    }

    public Task<bool> InstallAsync(string binPath, CancellationToken cancellationToken = default) => RunAsync(() => Install(binPath), cancellationToken);
    public Task<bool> UninstallAsync(CancellationToken cancellationToken = default) => RunAsync(Uninstall, cancellationToken);
    public Task<bool> StartAsync(CancellationToken cancellationToken = default) => RunAsync(Start, cancellationToken);
    public Task<bool> StopAsync(CancellationToken cancellationToken = default) => RunAsync(Stop, cancellationToken);

    public async Task<bool> RestartAsync(CancellationToken cancellationToken = default)
    {
        await StopAsync(cancellationToken).ConfigureAwait(false);
        return await StartAsync(cancellationToken).ConfigureAwait(false);
    }

    public async Task<bool> EnsureInstalledAndRunningAsync(string binPath, CancellationToken cancellationToken = default)
    {
        if (!QueryStatePublic() && !await InstallAsync(binPath, cancellationToken).ConfigureAwait(false))
            return false;
        if (!IsRunning && !await StartAsync(cancellationToken).ConfigureAwait(false))
            return false;
        EnsureMonitorRunning();
        return IsRunning;
    }

    /// <summary>Runs one operation off the caller's thread, then refreshes the state.</summary>
    private async Task<bool> RunAsync(Func<bool> operation, CancellationToken cancellationToken)
    {
        var ok = await Task.Run(operation, cancellationToken).ConfigureAwait(false);
        if (!ok)
            _logger.LogWarning("{Service}: operation failed", ServiceName);
        QueryStatePublic();
        return ok;
    }

    private void UpdateState(SystemServiceState state)
    {
        if (_state == state)
            return;
        _state = state;
        try
        {
            StateChanged?.Invoke(this, state);
        }
        catch (Exception ex)
        {
            _logger.LogDebug(ex, "StateChanged handler threw");
        }
    }

    public void Dispose()
    {
        _monitorCts?.Cancel();
        _monitorCts?.Dispose();
    }
}
