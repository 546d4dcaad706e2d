// Written for this build from its callers (UpdateFormHost, Program): the reloader's process exit code.
namespace Allabex.ApplicationUpdate.Reloader
{
    public enum WorkerExitCode
    {
        OK = 0,
        Canceled = 1,
        FormError = 2,
        FormLoadingError = 3,
        /// <summary>Параметры не получены (LoadInputParams вернул null).</summary>
        InvalidParams = 4
    }
}
