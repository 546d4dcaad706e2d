/*
 * How a wait form is kept on top: relative to its parent or above all windows.
 */
using CYMENEX.XtraSplashScreen;
using CYMENEX.LookAndFeel;

namespace CYMENEX.XtraWaitForm
{
    public enum ShowFormOnTopMode { Default, AboveParent, AboveAll, ObsoleteAboveParent }
}
