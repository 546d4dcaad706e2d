/*
 * Declares three contracts for the GUI: a controller that installs, starts, stops and watches a
 * named local system service, a monitor that publishes traffic samples, history and connection
 * state, and a tray icon that reports user menu choices as events.
 */
namespace LorroNex.Gui.Core.Services;

/// <summary>
/// Controller for the local service.
/// </summary>
public interface ISystemServiceController
{
    string ServiceName { get; }
    SystemServiceState State { get; }
    bool IsInstalled { get; }
    bool IsRunning { get; }

    /// <summary>
    /// The new SystemServiceState value is passed as the event argument itself.
    /// </summary>
    event EventHandler<SystemServiceState> StateChanged;

    bool QueryStatePublic();
    void EnsureMonitorRunning();
    /// <summary>
    /// Each lifecycle operation is asynchronous, takes an optional cancellation token and reports
    /// its outcome as a bool.
    /// </summary>
    Task<bool> InstallAsync(string binPath, CancellationToken cancellationToken = default);
    Task<bool> UninstallAsync(CancellationToken cancellationToken = default);
    Task<bool> StartAsync(CancellationToken cancellationToken = default);
    Task<bool> StopAsync(CancellationToken cancellationToken = default);
    Task<bool> RestartAsync(CancellationToken cancellationToken = default);
    Task<bool> EnsureInstalledAndRunningAsync(string binPath, CancellationToken cancellationToken = default);
}

public interface ITrafficMonitorService
{
    event EventHandler<Models.TrafficDataPoint>? TrafficUpdated;
    event EventHandler<Models.ConnectionState>? ConnectionStateChanged;

    void Start();
    void Stop();
    bool IsRunning { get; }
    IReadOnlyList<Models.TrafficDataPoint> History { get; }

    Models.ConnectionState CurrentState { get; }
    /// <summary>
    /// Connection state can be set by callers as well as read through CurrentState.
    /// </summary>
    void SetConnectionState(Models.ConnectionState state);
}

public interface ITrayIconService : IDisposable
{
    bool IsAvailable { get; }
    void Show(string tooltip);
    void UpdateTooltip(string tooltip);
    void Hide();
    event EventHandler? OpenRequested;
    event EventHandler? RestartServiceRequested;
    event EventHandler? QuitRequested;
}
