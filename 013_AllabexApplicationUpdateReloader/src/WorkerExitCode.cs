// The reloader's process exit code, as UpdateFormHost and Program return it.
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
