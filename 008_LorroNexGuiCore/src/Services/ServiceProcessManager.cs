using System.Diagnostics;
using Microsoft.Extensions.Logging;

namespace LorroNex.Gui.Core.Services;

/// <summary>
/// Starts, stops and queries the LorroNex service: through the system service controller when
/// the service is installed (systemd, launchd or the Windows SCM), otherwise as a child process
/// of the GUI. The executable is looked for beside the GUI.
/// </summary>
public sealed class ServiceProcessManager : IServiceProcessManager, IDisposable
{
    /// <summary>Names the service's executable (and so its process) may carry.</summary>
    private static readonly string[] ExecutableNames = ["lorronex-service", "LorroNex.Service"];

    private readonly ISystemServiceController _controller;
    private readonly ILogger<ServiceProcessManager> _logger;
    private Process? _childProcess;

    public ServiceProcessManager(ISystemServiceController controller, ILogger<ServiceProcessManager> logger)
    {
        _controller = controller;
        _logger = logger;
        _controller.StateChanged += OnControllerStateChanged;
    }

    public event EventHandler<bool>? ServiceStateChanged;

    public string? LastStartError { get; private set; }

    public bool IsSystemServiceInstalled => _controller.IsInstalled;

    /// <summary>Running as a system service, as our child, or as any process of the service's name.</summary>
    public bool IsServiceRunning =>
        _controller.IsRunning
        || _childProcess is { HasExited: false }
        || ExecutableNames.Any(name => Process.GetProcessesByName(name).Length > 0);

    public string ServiceExePath
    {
        get
        {
            var suffix = OperatingSystem.IsWindows() ? ".exe" : string.Empty;
            var candidates = ExecutableNames.Select(name => Path.Combine(AppContext.BaseDirectory, name + suffix)).ToArray();
            return candidates.FirstOrDefault(File.Exists) ?? candidates[0];
        }
    }

    public Task<ServiceInstallStatus> QueryServiceInstallStatusAsync(CancellationToken cancellationToken = default)
    {
        return Task.Run(() =>
        {
            _controller.QueryStatePublic();
            if (!_controller.IsInstalled)
                return _controller.State == SystemServiceState.Unknown ? ServiceInstallStatus.Unknown : ServiceInstallStatus.NotInstalled;
            return _controller.IsRunning ? ServiceInstallStatus.InstalledRunning : ServiceInstallStatus.InstalledStopped;
        }, cancellationToken);
    }

    public async Task<bool> StartServiceAsync(CancellationToken cancellationToken = default)
    {
        LastStartError = null;
        if (IsServiceRunning)
            return true;
        if (_controller.IsInstalled)
        {
            var started = await _controller.StartAsync(cancellationToken).ConfigureAwait(false);
            if (!started)
                LastStartError = $"{_controller.ServiceName}: start failed";
            return started;
        }
        return StartChildProcess();
    }

    public async Task<bool> InstallAndStartServiceAsync(CancellationToken cancellationToken = default)
    {
        LastStartError = null;
        var exePath = ServiceExePath;
        if (!File.Exists(exePath))
        {
            LastStartError = $"Service executable not found: {exePath}";
            return false;
        }
        var ok = await _controller.EnsureInstalledAndRunningAsync(exePath, cancellationToken).ConfigureAwait(false);
        if (!ok)
            LastStartError = $"{_controller.ServiceName}: install or start failed";
        return ok;
    }

    public Task<bool> RestartAsChildProcessAsync(CancellationToken cancellationToken = default)
    {
        StopChildProcess();
        return Task.FromResult(StartChildProcess());
    }

    public async Task<bool> RestartServiceAsync(CancellationToken cancellationToken = default)
    {
        LastStartError = null;
        if (_controller.IsInstalled)
        {
            var ok = await _controller.RestartAsync(cancellationToken).ConfigureAwait(false);
            if (!ok)
                LastStartError = $"{_controller.ServiceName}: restart failed";
            return ok;
        }
        return await RestartAsChildProcessAsync(cancellationToken).ConfigureAwait(false);
    }

    public async Task StopServiceAsync(CancellationToken cancellationToken = default)
    {
        if (_controller.IsInstalled)
            await _controller.StopAsync(cancellationToken).ConfigureAwait(false);
        StopChildProcess();
    }

    private bool StartChildProcess()
    {
        var exePath = ServiceExePath;
        if (!File.Exists(exePath))
        {
            LastStartError = $"Service executable not found: {exePath}";
            _logger.LogWarning("[ServiceProcess] {Error}", LastStartError);
            return false;
        }
        try
        {
            var process = Process.Start(new ProcessStartInfo(exePath)
            {
                UseShellExecute = false,
                CreateNoWindow = true,
                WorkingDirectory = Path.GetDirectoryName(exePath) ?? AppContext.BaseDirectory
            });
            if (process == null)
            {
                LastStartError = $"Service process did not start: {exePath}";
                return false;
            }
            process.EnableRaisingEvents = true;
            process.Exited += OnChildExited;
            _childProcess = process;
            ServiceStateChanged?.Invoke(this, true);
            return true;
        }
        catch (System.ComponentModel.Win32Exception ex)
        {
            LastStartError = ex.Message;
            _logger.LogWarning(ex, "[ServiceProcess] start failed");
            return false;
        }
    }

    private void StopChildProcess()
    {
        var process = _childProcess;
        _childProcess = null;
        if (process == null)
            return;
        // Reported here, on the caller's thread, so a restart's "running" always comes after it.
        process.Exited -= OnChildExited;
        try
        {
            if (!process.HasExited)
            {
                process.Kill(entireProcessTree: true);
                process.WaitForExit(10_000);
            }
        }
        catch (InvalidOperationException)
        {
        }
        process.Dispose();
        ServiceStateChanged?.Invoke(this, false);
    }

    private void OnChildExited(object? sender, EventArgs e) => ServiceStateChanged?.Invoke(this, false);

    private void OnControllerStateChanged(object? sender, SystemServiceState state)
    {
        if (state is SystemServiceState.Running or SystemServiceState.Stopped or SystemServiceState.NotInstalled)
            ServiceStateChanged?.Invoke(this, state == SystemServiceState.Running);
    }

    public void Dispose()
    {
        _controller.StateChanged -= OnControllerStateChanged;
        _childProcess?.Dispose();
    }
}
