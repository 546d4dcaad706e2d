/*
 * Themed painter for a track line, choosing a trackbar theme part from the orientation, vertical
 * or otherwise.
 */
using System.Windows.Forms;
using CYMENEX.Utils.WXPaint;
using CYMENEX.Utils.Drawing;
namespace CYMENEX.XtraEditors.Drawing
{
    public class XPTrackLinePainter : XPObjectPainter
    {
        public XPTrackLinePainter(Orientation orientation) : base()
        {
            DrawArgs = new WXPPainterArgs("trackbar", orientation == Orientation.Vertical ? 10 : 9, 0);
        }
    }
}
