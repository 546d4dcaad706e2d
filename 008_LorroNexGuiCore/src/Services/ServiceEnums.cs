/*
 * Defines status values for the service layer: local service problems, notification severity,
 * install status and the lifecycle state of the system service.
 */
namespace LorroNex.Gui.Core.Services;

public enum LocalServiceProblem
{
    Unknown = 0,
    NotInstalled = 1,
    NotRunning = 2,
}

public enum NotificationType
{
    Info = 0,
    Success = 1,
    Warning = 2,
    Error = 3,
}

public enum ServiceInstallStatus
{
    Unknown = 0,
    NotInstalled = 1,
    InstalledRunning = 2,
    InstalledStopped = 3,
}

public enum SystemServiceState
{
    Unknown = 0,
    NotInstalled = 1,
    Stopped = 2,
    /// <summary>
    /// StartPending and StopPending mark a service that is moving between Stopped and Running.
    /// </summary>
    StartPending = 3,
    StopPending = 4,
    Running = 5,
}
