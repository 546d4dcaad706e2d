/*
 * Hidden from designers and help; finds the overlay window container for a given control.
 */
using System.ComponentModel;
using System.Windows.Forms;
using CYMENEX.LookAndFeel;

namespace CYMENEX.XtraSplashScreen
{
    [Browsable(false)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    [DXHelpExclude(true)]    
    public interface IOverlayWindowContainerManager  {
        IOverlayWindowContainer GetOverlayWindowContainer(Control control);
    }
}
