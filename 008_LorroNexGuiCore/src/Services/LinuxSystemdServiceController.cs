/*
 * Installs, controls and watches a systemd user unit by writing a unit file under the user's home
 * and running systemctl --user through UnixServiceProcessRunner. The install, uninstall, start,
 * stop, restart and ensure calls return false on non-Linux hosts without touching state. Their
 * results are written into one cached state through UpdateState, which raises StateChanged only
 * when the value changes. A background loop started by StartMonitor asks systemctl for the real
 * state every two seconds and overwrites those optimistic values. EnsureInstalledAndRunningAsync
 * chains install, start and polling, and Dispose cancels the loop without blocking the caller.
 */
using Microsoft.Extensions.Logging;

namespace LorroNex.Gui.Core.Services;

/// <summary>
/// Linux-only implementation of <see cref="ISystemServiceController"/> that
/// manages the service as a systemd USER service (~/.config/systemd/user/
/// lorronex-service.service). The GUI can install/manage the unit without
/// root.
/// </summary>
public class LinuxSystemdServiceController : ISystemServiceController, IDisposable
{
    /// <summary>
    /// Used both in the unit file name and in every systemctl argument, so the file name and the
    /// unit systemctl acts on stay the same.
    /// </summary>
    public const string UnitName = "lorronex-service";
    private readonly ILogger<LinuxSystemdServiceController> _logger;

    /// <summary>
    /// Volatile because the monitor loop on a pool thread writes it while UI callers read it
    /// through State, IsInstalled and IsRunning.
    /// </summary>
    private volatile SystemServiceState _state = SystemServiceState.Unknown;
    private CancellationTokenSource? _monitorCts;
    private Task? _monitorTask;
    private bool _disposed;

    public string ServiceName => UnitName;
    public SystemServiceState State => _state;
    /// <summary>
    /// Unknown counts as not installed, so a failed or empty query reports the unit as missing.
    /// </summary>
    public bool IsInstalled => _state is not (SystemServiceState.Unknown or SystemServiceState.NotInstalled);
    public bool IsRunning => _state == SystemServiceState.Running;

    public event EventHandler<SystemServiceState>? StateChanged;

    public LinuxSystemdServiceController(ILogger<LinuxSystemdServiceController> logger)
    {
        _logger = logger;
    }

    /// <summary>
    /// QueryState treats the existence of this file as the sole test for "installed".
    /// </summary>
    internal static string UnitFilePath => Path.Combine(
        Environment.GetFolderPath(Environment.SpecialFolder.UserProfile),
        ".config", "systemd", "user", $"{UnitName}.service");

    public bool QueryStatePublic() => QueryState();

    /// <summary>
    /// Start the polling monitor loop (idempotent).
    /// </summary>
    public void EnsureMonitorRunning()
    {
        // Does nothing while an earlier loop is still running, so repeated calls never start a
        // second poller.
        StartMonitor();
    }

    public Task<bool> InstallAsync(string binPath, CancellationToken cancellationToken = default)
    {
        if (!OperatingSystem.IsLinux())
            return Task.FromResult(false);

        // The token only keeps the work from starting if it is already cancelled; once running,
        // the file write and systemctl calls are not interrupted.
        return Task.Run(() =>
        {
            try
            {
                var unitFile = UnitFilePath;
                // The file must exist before daemon-reload, which is what makes systemd see the
                // unit, and enable depends on that reload.
                Directory.CreateDirectory(Path.GetDirectoryName(unitFile)!);

                var unitContent = BuildUnitFile(binPath);
                File.WriteAllText(unitFile, unitContent);
                _logger.LogInformation("Wrote systemd user unit to {Path}", unitFile);

                // Reload + enable.
                if (!UnixServiceProcessRunner.RunForSuccess("systemctl", "--user daemon-reload", 15_000))
                {
                    _logger.LogWarning("systemctl --user daemon-reload failed");
                    return false;
                }

                if (!UnixServiceProcessRunner.RunForSuccess("systemctl", $"--user enable {UnitName}", 15_000))
                {
                    _logger.LogWarning("systemctl --user enable {Unit} failed", UnitName);
                    return false;
                }

                // Stopped is assumed after enabling; the next QueryState replaces it with whatever
                // systemctl reports.
                UpdateState(SystemServiceState.Stopped);
                return true;
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "Failed to install systemd user service");
                return false;
            }
        }, cancellationToken);
    }

    public async Task<bool> UninstallAsync(CancellationToken cancellationToken = default)
    {
        if (!OperatingSystem.IsLinux())
            return false;

        // The result of stopping is ignored, so uninstall goes ahead even when stop fails.
        await StopAsync(cancellationToken);
        var result = await Task.Run(() =>
        {
            // Only the disable result decides the return value; a failed file delete is just
            // logged and the closing daemon-reload result is dropped.
            var ok = UnixServiceProcessRunner.RunForSuccess("systemctl", $"--user disable {UnitName}", 15_000);
            try
            {
                if (File.Exists(UnitFilePath))
                    File.Delete(UnitFilePath);
            }
            catch (Exception ex)
            {
                _logger.LogDebug(ex, "Failed to delete unit file {Path}", UnitFilePath);
            }
            UnixServiceProcessRunner.RunForSuccess("systemctl", "--user daemon-reload", 15_000);
            return ok;
        }, cancellationToken);

        // On failure the state is left alone; the monitor will report NotInstalled anyway once the
        // file is gone.
        if (result)
            UpdateState(SystemServiceState.NotInstalled);
        return result;
    }

    public async Task<bool> StartAsync(CancellationToken cancellationToken = default)
    {
        if (!OperatingSystem.IsLinux())
            return false;
        var ok = await Task.Run(() => UnixServiceProcessRunner.RunForSuccess("systemctl", $"--user start {UnitName}", 15_000), cancellationToken);
        if (!ok) return false;
        // Set optimistically so listeners react at once; the monitor started next corrects it if
        // the process exits or is still activating.
        UpdateState(SystemServiceState.Running);
        StartMonitor();
        return true;
    }

    public async Task<bool> StopAsync(CancellationToken cancellationToken = default)
    {
        if (!OperatingSystem.IsLinux())
            return false;
        var ok = await Task.Run(() => UnixServiceProcessRunner.RunForSuccess("systemctl", $"--user stop {UnitName}", 15_000), cancellationToken);
        if (ok)
            UpdateState(SystemServiceState.Stopped);
        return ok;
    }

    public async Task<bool> RestartAsync(CancellationToken cancellationToken = default)
    {
        if (!OperatingSystem.IsLinux())
            return false;
        // Unlike StartAsync, this does not start the monitor.
        var ok = await Task.Run(() => UnixServiceProcessRunner.RunForSuccess("systemctl", $"--user restart {UnitName}", 15_000), cancellationToken);
        if (ok)
            UpdateState(SystemServiceState.Running);
        return ok;
    }

    public async Task<bool> EnsureInstalledAndRunningAsync(string binPath, CancellationToken cancellationToken = default)
    {
        if (!OperatingSystem.IsLinux())
            return false;

        // False here means either no unit file or a query that threw, and both cases lead to an
        // install attempt.
        if (!QueryState())
        {
            _logger.LogInformation("systemd user service '{Name}' is not installed. Installing from {Bin}...", UnitName, binPath);
            var ok = await InstallAsync(binPath, cancellationToken);
            if (!ok)
            {
                _logger.LogWarning("Failed to install systemd user service. GUI will fall back to child-process mode.");
                UpdateState(SystemServiceState.NotInstalled);
                return false;
            }

            await Task.Delay(1000, cancellationToken);
        }

        if (_state != SystemServiceState.Running)
        {
            _logger.LogInformation("Starting systemd user service '{Name}'...", UnitName);
            var ok = await StartAsync(cancellationToken);
            if (!ok)
            {
                _logger.LogWarning("Failed to start systemd user service");
                return false;
            }

            // StartAsync has already set Running, so QueryState is needed to replace it with
            // systemd's answer; for example "activating" maps to StartPending and the loop keeps
            // waiting, up to 20 × 500 = about 10 seconds.
            for (var i = 0; i < 20; i++)
            {
                if (QueryState() && _state == SystemServiceState.Running)
                    break;
                await Task.Delay(500, cancellationToken);
            }
        }

        StartMonitor();
        // The result reflects the last queried state, so a unit still activating after the wait
        // returns false even though it was started.
        return _state == SystemServiceState.Running;
    }

    private void StartMonitor()
    {
        if (_monitorTask != null && !_monitorTask.IsCompleted)
            return;

        // The old source is disposed before being replaced, because its loop has already
        // completed.
        try { _monitorCts?.Dispose(); }
        catch (Exception ex) { _logger.LogDebug(ex, "Monitor CTS dispose failed"); }
        _monitorCts = new CancellationTokenSource();
        var token = _monitorCts.Token;

        _monitorTask = Task.Run(async () =>
        {
            _logger.LogInformation("LinuxSystemdServiceController monitor started for {Name}", UnitName);
            while (!token.IsCancellationRequested)
            {
                try
                {
                    // Errors inside QueryState are caught there, so this catch mostly sees
                    // exceptions raised by state-change handlers or delays.
                    QueryState();
                    await Task.Delay(TimeSpan.FromSeconds(2), token);
                }
                catch (TaskCanceledException)
                {
                    // Cancellation during the normal delay ends the loop cleanly and logs
                    // "stopped".
                    break;
                }
                catch (Exception ex)
                {
                    _logger.LogDebug(ex, "LinuxSystemdServiceController monitor error");
                    // If cancellation arrives during this delay, the exception escapes the loop
                    // and the task ends as cancelled without the "stopped" log.
                    await Task.Delay(TimeSpan.FromSeconds(2), token);
                }
            }
            _logger.LogInformation("LinuxSystemdServiceController monitor stopped");
        }, token);
    }

    private bool QueryState()
    {
        try
        {
            // No file means NotInstalled regardless of what systemd still has loaded.
            if (!File.Exists(UnitFilePath))
            {
                UpdateState(SystemServiceState.NotInstalled);
                return false;
            }

            var stateResult = UnixServiceProcessRunner.Run("systemctl", $"--user is-active {UnitName}", 5_000);
            // A null result or empty output becomes "", which maps to Unknown.
            var stateText = stateResult?.StdOut.Trim() ?? "";
            var newState = MapSystemdActiveState(stateText);
            UpdateState(newState);
            // True means the query completed, not that the unit is running; callers must still
            // check _state.
            return true;
        }
        catch (Exception ex)
        {
            _logger.LogDebug(ex, "Failed to query systemd service state");
            return false;
        }
    }

    internal static SystemServiceState MapSystemdActiveState(string activeState)
    {
        // Matches the trimmed text exactly and case-sensitively; "failed" becomes Stopped, while
        // any other word, such as "reloading", becomes Unknown.
        return activeState switch
        {
            "active" => SystemServiceState.Running,
            "activating" => SystemServiceState.StartPending,
            "deactivating" => SystemServiceState.StopPending,
            "inactive" => SystemServiceState.Stopped,
            "failed" => SystemServiceState.Stopped,
            _ => SystemServiceState.Unknown,
        };
    }

    internal static string BuildUnitFile(string binPath)
    {
        // For example, /opt/gr/lorronex gives WorkingDirectory=/opt/gr. The fallback applies only
        // when GetDirectoryName returns null.
        var workingDir = (Path.GetDirectoryName(binPath) ?? "/tmp").Replace("%", "%%");
        // For example, /home/u/100%/svc becomes ExecStart="/home/u/100%%/svc", because systemd
        // would otherwise read % as a specifier, and a path with a space stays one argument inside
        // the quotes.
        var execPath = "\"" + binPath.Replace("\\", "\\\\").Replace("\"", "\\\"").Replace("%", "%%") + "\"";
        // The path is quoted and escaped for systemd. The closing quotes set the indentation stripped from each
        // line. Restart=always relaunches the process 3 s after any exit, and
        // WantedBy=default.target makes enable start it with the user session.
        return $"""
            [Unit]
            Description=LorroNex Service
            After=network-online.target
            Wants=network-online.target

            [Service]
            Type=simple
            ExecStart={execPath}
            WorkingDirectory={workingDir}
            Restart=always
            RestartSec=3

            [Install]
            WantedBy=default.target
            """;
    }

    private void UpdateState(SystemServiceState newState)
    {
        // Skipping unchanged values keeps the two-second poll from firing StateChanged and a log
        // line on every tick.
        if (_state == newState)
            return;

        _logger.LogInformation("LinuxSystemdServiceController state: {Old} -> {New}", _state, newState);
        _state = newState;

        try
        {
            // Runs on the caller's thread, which may be the monitor thread; handler exceptions are
            // swallowed so they cannot stop the poller.
            StateChanged?.Invoke(this, newState);
        }
        catch (Exception ex)
        {
            _logger.LogDebug(ex, "StateChanged handler threw");
        }
    }

    public void Dispose()
    {
        // A second call does nothing.
        if (_disposed) return;
        _disposed = true;

        var monitorCts = _monitorCts;
        var monitorTask = _monitorTask;
        // The fields are cleared before cancelling, so a later StartMonitor sees no running task.
        _monitorCts = null;
        _monitorTask = null;

        try { monitorCts?.Cancel(); }
        catch (Exception ex) { _logger.LogDebug(ex, "[systemd] Error cancelling monitor CTS during dispose"); }

        if (monitorTask != null && !monitorTask.IsCompleted)
        {
            var capturedCts = monitorCts;
            // The wait runs in the background so Dispose never blocks; the source is disposed only
            // after the loop ends or 3000 ms pass.
            _ = Task.Run(async () =>
            {
                try
                {
                    var completed = await Task.WhenAny(monitorTask, Task.Delay(3000));
                    if (completed != monitorTask)
                        _logger.LogWarning("[systemd] Monitor task did not complete within 3000ms during dispose");
                }
                catch (Exception ex)
                {
                    _logger.LogDebug(ex, "[systemd] Error waiting monitor task during dispose");
                }
                finally
                {
                    try { capturedCts?.Dispose(); } catch { }
                }
            });
        }
        else
        {
            try { monitorCts?.Dispose(); } catch { }
        }
    }
}
