/*
 * Lets a tab page's creation parameters pass through RightToLeftHelper.PatchCreateParams, and
 * widens the paint clip when RightToLeft is Yes.
 */
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using CYMENEX.XtraTab;
using CYMENEX.IxriVik.Native;

namespace CYMENEX.IxriVik.Forms
{
    [ToolboxItem(false)]
    public class RichEditTabPage : XtraTabPage {
        protected override CreateParams CreateParams {
            get { return RightToLeftHelper.PatchCreateParams(base.CreateParams, this); }
        }

        protected override void OnPaint(PaintEventArgs e) {
            Region oldClip = null;
            Region newClip = null;
            if (RightToLeft == System.Windows.Forms.RightToLeft.Yes) {
                oldClip = e.Graphics.Clip;
                RectangleF rectangle = e.Graphics.ClipBounds;
                // Widens the clip by one pixel on each side, so a clip from 0 to 100 becomes -1 to
                // 101.
                rectangle.Inflate(1, 0);
                newClip = new Region(rectangle);
                e.Graphics.Clip = newClip;
            }
            base.OnPaint(e);
            // Puts the saved clip back so later drawing on this Graphics is not held to the
            // widened area.
            if (oldClip != null)
                e.Graphics.Clip = oldClip;
            if (newClip != null)
                newClip.Dispose();
        }
    }
}
