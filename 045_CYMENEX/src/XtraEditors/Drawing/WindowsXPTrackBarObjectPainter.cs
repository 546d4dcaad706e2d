/*
 * Draws a track bar with Windows XP theme parts: the thumb through a lazily created
 * XPTrackBarThumbPainter, the track through an XPTrackBarPainter built on each call for the
 * current orientation, and tick lines and labels in one color read from the theme.
 */
using System.Windows.Forms;
using System.Drawing;
using CYMENEX.Utils.Drawing;
using CYMENEX.Utils.WXPaint;
using CYMENEX.XtraEditors.Repository;
namespace CYMENEX.XtraEditors.Drawing
{
    public class WindowsXPTrackBarObjectPainter : TrackBarObjectPainter
    {
        /// <summary>
        /// Created on first access through XPainter, then reused for every thumb this painter
        /// instance draws.
        /// </summary>
        private XPTrackBarThumbPainter xpainter;
        protected XPTrackBarThumbPainter XPainter
        {
            get
            {
                if (xpainter == null)
                {
                    xpainter = new XPTrackBarThumbPainter();
                }
                return xpainter;
            }
        }
        public override void DrawThumb(TrackBarObjectInfoArgs e)
        {
            Rectangle defaultBounds = e.Bounds;
            Rectangle xpBounds = e.ViewInfo.ThumbContentBounds;
            // The thumb is drawn one pixel wider and taller than the content bounds, so a 10x20
            // rectangle becomes 11x21.
            xpBounds.Width++;
            xpBounds.Height++;
            e.Bounds = xpBounds;
            ObjectPainter.DrawObject(e.Cache, XPainter, e);
            // Puts back the caller's bounds so that e leaves this method as it came in.
            e.Bounds = defaultBounds;
        }
        protected override void DrawTrackLineCore(TrackBarObjectInfoArgs e, Rectangle bounds)
        {
            (new XPTrackBarPainter(e.ViewInfo.Orientation)).DrawObject(new CYMENEX.Utils.Drawing.ObjectInfoArgs(e.Cache, bounds, ObjectState.Normal));
        }
        protected override void DrawLine(TrackBarObjectInfoArgs e, Point p1, Point p2)
        {
            Color color = WXPPainter.Default.GetThemeColor(new WXPPainterArgs("trackbar", 9, 0), 204);
            e.Paint.DrawLine(e.Graphics, e.Cache.GetPen(color), p1, p2);
        }
        protected override Brush GetLabelsBrush(TrackBarObjectInfoArgs e)
        {
            RepositoryItemTrackBar item = e.ViewInfo.Item;
            // A label fore color set on the repository item wins; otherwise labels use the same
            // themed color as the tick lines.
            if (!item.LabelAppearance.ForeColor.IsEmpty)
            {
                return new SolidBrush(item.LabelAppearance.ForeColor);
            }
            return new SolidBrush(WXPPainter.Default.GetThemeColor(new WXPPainterArgs("trackbar", 9, 0), 204));
        }
    }
}
