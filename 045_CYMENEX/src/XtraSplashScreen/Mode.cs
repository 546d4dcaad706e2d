/*
 * Selects splash screen, wait form or layer display mode.
 */
using CYMENEX.Utils;

namespace CYMENEX.XtraSplashScreen
{
    public enum Mode
    {
        SplashScreen,
        WaitForm,
        Layer
    }
}
