/*
 * Start position choices for a splash form.
 */
using System.Windows.Forms;

namespace CYMENEX.XtraSplashScreen
{
    public enum SplashFormStartPosition
    {
        Default,
        Manual,
        CenterScreen
    }
}
