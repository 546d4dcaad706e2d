/*
 * Marks the bottom-right corner of a target rectangle as a drag handle. It reports a diagonal
 * resize cursor, flags itself as a corner and paints an L-shaped marker.
 */
using CYMENEX.XtraGrid;
using System.Drawing;
using CYMENEX.Utils;
using System.Windows.Forms;

namespace CYMENEX.XtraEditors.ImageEditor
{
    class DragAreaRightBottom : DragAreaHorizontal
    {
        public DragAreaRightBottom(Rectangle targetRect)
            : base(targetRect)
        { }
        protected override Point GetPt1()
        {
            // Both points sit on the bottom edge, spanning dragAreaHalf on either side of the
            // right edge.
            return new Point(TargetRect.Right - dragAreaHalf, TargetRect.Bottom);
        }
        protected override Point GetPt2()
        {
            return new Point(TargetRect.Right + dragAreaHalf, TargetRect.Bottom);
        }
        public override Cursor GetCursor()
        {
            return Cursors.SizeNWSE;
        }
        public override bool Corner
        {
            get
            {
                return true;
            }
        }
        public override void Draw(PaintExEventArgs e, SolidBrush brush)
        {
            // For Right=100 and Bottom=50, the vertical bar covers x 100–102, y 42–52. The
            // horizontal bar covers x 92–102, y 50–52. They overlap at the corner and form the L.
            int left = TargetRect.Right;
            int top = TargetRect.Bottom - 10 + 2;
            int left2 = TargetRect.Right - 10 + 2;
            int top2 = TargetRect.Bottom;
            e.Cache.FillRectangle(brush, new Rectangle(left, top, 2, 10));
            e.Cache.FillRectangle(brush, new Rectangle(left2, top2, 10, 2));
        }
    }
}
