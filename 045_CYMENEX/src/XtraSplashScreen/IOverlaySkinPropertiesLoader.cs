/*
 * Loads the skin properties used by an overlay window.
 */
using System.ComponentModel;

namespace CYMENEX.XtraSplashScreen
{
    [EditorBrowsable(EditorBrowsableState.Never)]
    public interface IOverlaySkinPropertiesLoader
    {
        OverlaySkinProperties Load();
    }
}
