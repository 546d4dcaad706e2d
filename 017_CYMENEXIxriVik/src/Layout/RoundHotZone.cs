/*
 * Base for circular hot zones defined by a centre and radius, shown with a cross cursor.
 * Activation is always refused, and HitTest always returns false.
 */
using System.Drawing;
using CYMENEX.IxriVik.Mouse;
using CYMENEX.IxriVik.Utils;

namespace CYMENEX.IxriVik.Layout
{
    public abstract class RoundHotZone : HotZone, IRoundHotZone
    {
        PointF center;
        readonly float radius;

        public PointF Center { get { return center; } }

        public float Radius { get { return radius; } }

        public override CYMENEX.Portable.Input.IPortableCursor Cursor { get { return CYMENEX.IxriVik.Utils.RichEditCursors.Cross; } }

        protected RoundHotZone(PointF center, float radius)
        {
            this.center = center;
            this.radius = radius;
            // The bounds truncate the corner coordinates and the radius separately. For example,
            // centre (10.5, 20) and radius 3.7 give X 6, Y 16, and width and height 6.
            Bounds = new Rectangle((int)(center.X - radius), (int)(center.Y - radius), 2 * (int)Radius, 2 * (int)Radius);
        }
        
        public override void Activate(CYMENEX.IxriVik.Mouse.RichEditMouseHandler handler, RichEditHitTestResultCore result)
        {
        }

        public override bool BeforeActivate(CYMENEX.IxriVik.Mouse.RichEditMouseHandler handler, RichEditHitTestResultCore result)
        {
            // Returning false stops activation, so the empty Activate below is never reached
            // through this path.
            return false;
        }

        public override bool HitTest(Point point, int pageIndex, float dpi, float zoomFactor)
        {
            return false;
        }
    }
}
