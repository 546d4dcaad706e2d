/*
 * Themed painter for a track bar's track, choosing a trackbar theme part from the orientation,
 * vertical or otherwise.
 */
using System.Windows.Forms;
using CYMENEX.Utils.Drawing;
using CYMENEX.Utils.WXPaint;
namespace CYMENEX.XtraEditors.Drawing
{
    public class XPTrackBarPainter : XPObjectPainter
    {
        public XPTrackBarPainter(Orientation orientation)
        {
            DrawArgs = new WXPPainterArgs("trackbar", orientation == Orientation.Vertical ? 2 : 1, 0);
        }
    }
}
