using System.ComponentModel;
using System.Diagnostics;
using System.Security.Principal;

namespace LorroNex.Gui.Core.Services;

/// <summary>
/// Starts or restarts the installed Windows service without admin rights through the
/// scheduled tasks that <see cref="ElevatedSetup"/> registers, or through one UAC-elevated run of
/// this GUI with <c>--elevated-service-setup --restart-service</c>. Off Windows every call
/// reports false.
/// </summary>
public sealed class WindowsServiceElevationCoordinator : IServiceElevationCoordinator
{
    private const string StartTaskName = "LorroNex Silent Start";
    private const string RestartTaskName = "LorroNex Silent Restart";
    private static readonly TimeSpan ApiWait = TimeSpan.FromSeconds(30);

    private readonly IServiceProcessManager _serviceProcessManager;
    private readonly ILocalApiService _localApiService;

    public WindowsServiceElevationCoordinator(IServiceProcessManager serviceProcessManager, ILocalApiService localApiService)
    {
        _serviceProcessManager = serviceProcessManager;
        _localApiService = localApiService;
    }

    public bool IsRunningAsAdmin()
    {
        if (!OperatingSystem.IsWindows())
            return Environment.IsPrivilegedProcess;
        using var identity = WindowsIdentity.GetCurrent();
        return new WindowsPrincipal(identity).IsInRole(WindowsBuiltInRole.Administrator);
    }

    public Task<bool> StartServiceViaScheduledTaskAsync(CancellationToken cancellationToken = default)
        => RunTaskAndWaitAsync(StartTaskName, cancellationToken);

    public Task<bool> RestartServiceViaScheduledTaskAsync(CancellationToken cancellationToken = default)
        => RunTaskAndWaitAsync(RestartTaskName, cancellationToken);

    /// <summary>True when the elevated run succeeded, null when the user declined the UAC prompt, otherwise false.</summary>
    public async Task<bool?> RestartServiceElevatedAsync(CancellationToken cancellationToken = default)
    {
        if (!OperatingSystem.IsWindows())
            return false;
        var self = Environment.ProcessPath;
        if (string.IsNullOrEmpty(self))
            return false;
        try
        {
            using var process = Process.Start(new ProcessStartInfo(self, $"{ElevatedSetup.SetupArg} {ElevatedSetup.RestartArg}")
            {
                UseShellExecute = true,
                Verb = "runas"
            });
            if (process == null)
                return false;
            await process.WaitForExitAsync(cancellationToken).ConfigureAwait(false);
            return process.ExitCode == 0 && await WaitForApiAsync(cancellationToken).ConfigureAwait(false);
        }
        catch (Win32Exception)
        {
            // ERROR_CANCELLED: the UAC prompt was declined.
            return null;
        }
    }

    private async Task<bool> RunTaskAndWaitAsync(string taskName, CancellationToken cancellationToken)
    {
        if (!OperatingSystem.IsWindows())
            return false;
        var ran = await Task.Run(() => UnixServiceProcessRunner.RunForSuccess("schtasks.exe", $"/Run /TN \"{taskName}\"", 15_000), cancellationToken)
            .ConfigureAwait(false);
        return ran && await WaitForApiAsync(cancellationToken).ConfigureAwait(false);
    }

    /// <summary>Waits until the service runs and its API answers.</summary>
    private async Task<bool> WaitForApiAsync(CancellationToken cancellationToken)
    {
        var deadline = DateTime.UtcNow + ApiWait;
        while (DateTime.UtcNow < deadline)
        {
            if (_serviceProcessManager.IsServiceRunning && await _localApiService.PingAsync(cancellationToken).ConfigureAwait(false))
                return true;
            await Task.Delay(1000, cancellationToken).ConfigureAwait(false);
        }
        return false;
    }
}
