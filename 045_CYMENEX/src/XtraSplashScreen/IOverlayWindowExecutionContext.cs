/*
 * Lets overlay window work check whether cancellation has been requested.
 */
using System.ComponentModel;

namespace CYMENEX.XtraSplashScreen
{
    [EditorBrowsable(EditorBrowsableState.Never)]
    public interface IOverlayWindowExecutionContext
    {
        bool IsCancellationRequested { get; }
    }
}
