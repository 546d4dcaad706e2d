/*
 * Declares the draw event handler delegate for layered overlay windows.
 */
using CYMENEX.Utils.About;
using System.Drawing.Imaging;
using System.Windows.Forms;
using CYMENEX.XtraSplashScreen.Implementation;
using CYMENEX.LookAndFeel;

namespace CYMENEX.XtraSplashScreen
{
    internal delegate void OverlayLayeredWindowDrawEventHandler(OverlayLayeredWindowObjectInfoArgs e);
}
