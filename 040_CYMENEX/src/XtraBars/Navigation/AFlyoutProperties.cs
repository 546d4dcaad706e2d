/*
 * Declares an overlay resize event delegate and a per-point CanResize check.
 */
using System.Xml.Serialization;
using System.Drawing;

namespace CYMENEX.XtraBars.Navigation {
    public delegate void OverlayResizeEventHandler(object sender, OverlayResizeEventArgs e);

    public interface ISupportOverlayResize {
        bool CanResize(Point p);
    }
}
