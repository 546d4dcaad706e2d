/*
 * Base class for hot zones attached to a content control. It holds the editor control, the model
 * control, two colours and the parent width given at construction. Subclasses supply the drawn
 * shape through GetPath and PathColor and the action through Activate. Visitors arrive through
 * AcceptCore and are sent on to the rectangular-object visitor overload.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using CYMENEX.IxriVik.Internal;
using CYMENEX.IxriVik.Model;

namespace CYMENEX.IxriVik.Layout
{
    public abstract class ContentControlHotZone : HotZone
    {
        readonly Color controlColor;
        readonly Color backgroundColor;
        readonly ContentControlBase control;
        readonly InnerRichEditControl richEditControl;
        readonly int parentWidth;
        Point physicalPoint;
        /// <summary>
        /// Set by subclasses on a mouse click, then read when the inplace editor is opened at that
        /// point.
        /// </summary>
        protected Point PhysicalPoint;

        public override CYMENEX.Portable.Input.IPortableCursor Cursor { get { return CYMENEX.IxriVik.Utils.RichEditCursors.Arrow; } }

        public Color ControlColor { get { return controlColor; } }

        public Color BackgroundColor { get { return backgroundColor; } }

        public virtual Color PathColor { get { return Color.Empty; } }

        public ContentControlBase Control { get { return control; } }

        protected InnerRichEditControl RichEditControl { get { return richEditControl; } }

        protected int ParentWidth { get { return parentWidth; } }

        protected ContentControlHotZone(InnerRichEditControl richEditControl, ContentControlBase control, Color controlColor, Color backgroundColor, int parentWidth)
        {
            this.richEditControl = richEditControl;
            this.controlColor = controlColor;
            this.backgroundColor = backgroundColor;
            this.control = control;
            this.parentWidth = parentWidth;
            physicalPoint = Point.Empty;
        }

        public override bool BeforeActivate(CYMENEX.IxriVik.Mouse.RichEditMouseHandler handler, RichEditHitTestResultCore result)
        {
            // Content control zones always let activation go ahead.
            return true;
        }

        protected override void AcceptCore(IHotZoneVisitor visitor)
        {
            // The cast throws InvalidCastException if the visitor does not also implement
            // IRectangularObjectHotZoneVisitor.
            Accept((IRectangularObjectHotZoneVisitor)visitor);
        }

        public virtual void Accept(IRectangularObjectHotZoneVisitor visitor)
        {
            visitor.Visit(this);
        }

        public virtual GraphicsPath GetPath()
        {
            // By default the zone draws nothing.
            return new GraphicsPath();
        }

        protected Rectangle GetFullContentControlBounds()
        {
            // Widens the zone leftward by ParentWidth, so the editor covers the control text
            // beside the zone as well. For example, Bounds (100, 10, 20, 15) with ParentWidth 80
            // gives (20, 10, 100, 15).
            return new Rectangle(Bounds.X - ParentWidth, Bounds.Y, ParentWidth + Bounds.Width, Bounds.Height);
        }

        public abstract void Activate();
    }
}
