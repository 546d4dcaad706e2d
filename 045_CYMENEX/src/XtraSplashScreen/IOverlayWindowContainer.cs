/*
 * Hidden from designers and help, this contract exposes only the bounds of the container an
 * overlay window covers.
 */
using CYMENEX.Utils.About;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using CYMENEX.XtraSplashScreen.Implementation;
using CYMENEX.LookAndFeel;

namespace CYMENEX.XtraSplashScreen
{
    [EditorBrowsable(EditorBrowsableState.Never)]
    [DXHelpExclude(true)]
    public interface IOverlayWindowContainer  {
        Rectangle Bounds { get; }
    }
}
