using Microsoft.Extensions.Logging;

namespace LorroNex.Gui.Core.Services;

/// <summary>The service as a Windows service, driven through sc.exe.</summary>
public sealed class SystemServiceController : PolledServiceController
{
    /// <summary>sc.exe's exit code for a service that does not exist.</summary>
    private const int ServiceDoesNotExist = 1060;

    private readonly string _serviceName;

    public SystemServiceController(string serviceName, ILogger logger) : base(logger)
    {
        _serviceName = serviceName;
    }

    public override string ServiceName => _serviceName;

    protected override SystemServiceState QueryState()
    {
        // Off Windows every query reports Unknown and every action reports false.
        if (!OperatingSystem.IsWindows())
            return SystemServiceState.Unknown;
        // With a null result (not started or timed out) the state is Unknown, not NotInstalled.
        var result = UnixServiceProcessRunner.Run("sc.exe", $"query \"{_serviceName}\"", 5_000);
        if (result == null)
            return SystemServiceState.Unknown;
        if (result.ExitCode == ServiceDoesNotExist)
            return SystemServiceState.NotInstalled;
        // The STATE line reads e.g. "STATE              : 4  RUNNING".
        var output = result.StdOut;
        // The first match wins. Output holding several state words maps to the earliest word
        // checked here.
        if (output.Contains("RUNNING", StringComparison.Ordinal)) return SystemServiceState.Running;
        if (output.Contains("START_PENDING", StringComparison.Ordinal)) return SystemServiceState.StartPending;
        if (output.Contains("STOP_PENDING", StringComparison.Ordinal)) return SystemServiceState.StopPending;
        if (output.Contains("STOPPED", StringComparison.Ordinal)) return SystemServiceState.Stopped;
        return SystemServiceState.Unknown;
    }

    protected override bool Install(string binPath) =>
        OperatingSystem.IsWindows()
        && UnixServiceProcessRunner.RunForSuccess("sc.exe", $"create \"{_serviceName}\" binPath= \"{binPath}\" start= auto", CommandTimeoutMs);

    protected override bool Uninstall() =>
        OperatingSystem.IsWindows() && UnixServiceProcessRunner.RunForSuccess("sc.exe", $"delete \"{_serviceName}\"", CommandTimeoutMs);

    protected override bool Start() =>
        OperatingSystem.IsWindows() && UnixServiceProcessRunner.RunForSuccess("sc.exe", $"start \"{_serviceName}\"", CommandTimeoutMs);

    protected override bool Stop() =>
        OperatingSystem.IsWindows() && UnixServiceProcessRunner.RunForSuccess("sc.exe", $"stop \"{_serviceName}\"", CommandTimeoutMs);
}
