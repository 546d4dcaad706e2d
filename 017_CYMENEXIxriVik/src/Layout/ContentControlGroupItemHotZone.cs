/*
 * Hot zone drawn as a plus sign that repeats a group item content control when clicked. The
 * mouse-handler overload of Activate does the work, and the parameterless overload is not
 * supported.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using CYMENEX.Office.Utils;
using CYMENEX.IxriVik.Internal;
using CYMENEX.IxriVik.Model;

namespace CYMENEX.IxriVik.Layout
{
    public sealed class ContentControlGroupItemHotZone : ContentControlHotZone
    {
        /// <summary>
        /// Half the length of each bar, so each bar of the plus spans 100 units through the centre.
        /// </summary>
        const int PlusWidth = 50;

        public override Color PathColor { get { return Color.FromArgb(255, 30, 139, 205); } }

        public ContentControlGroupItemHotZone(InnerRichEditControl richEditControl, ContentControlBase control, Color controlColor, Color backgroundColor, int parentWidth)
            :
            base(richEditControl, control, controlColor, backgroundColor, parentWidth)
        {
        }

        public override GraphicsPath GetPath()
        {
            Point center = RectangleUtils.CenterPoint(Bounds);
            GraphicsPath path = new GraphicsPath();
            path.AddLine(center.X - PlusWidth, center.Y, center.X + PlusWidth, center.Y);
            // Closing each line as its own figure keeps the two bars as separate strokes instead
            // of joining the end of the horizontal bar to the start of the vertical one.
            path.CloseFigure();
            path.AddLine(center.X, center.Y - PlusWidth, center.X, center.Y + PlusWidth);
            path.CloseFigure();
            return path;
        }

        public override void Activate(CYMENEX.IxriVik.Mouse.RichEditMouseHandler handler, RichEditHitTestResultCore result)
        {
            // The cast throws InvalidCastException unless the zone was built for a
            // ContentControlGroupItem.
            result.PieceTable.RepeatGroupItemContentControl((ContentControlGroupItem)Control);
        }

        public override void Accept(IRectangularObjectHotZoneVisitor visitor)
        {
            // Here `this` has the static type ContentControlGroupItemHotZone, so overload
            // resolution can choose a Visit overload more specific than the one the base class
            // reaches.
            visitor.Visit(this);
        }

        public override void Activate()
        {
            throw new NotSupportedException();
        }
    }
}
