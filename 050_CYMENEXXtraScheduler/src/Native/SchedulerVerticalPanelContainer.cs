/*
 * Lays out a vertical panel strip along the right edge of the client area, together with its
 * separator. The strip's top comes from the active view's date-time scroll bar position. Bounds
 * and client trimming are mirrored through the painter's converter, and sizes collapse to zero
 * when the panel is hidden.
 */
using System.Drawing;
using CYMENEX.XtraScheduler.Drawing;

namespace CYMENEX.XtraScheduler.Native {
    public class SchedulerVerticalPanelContainer : SchedulerPanelContainer {
        public int VerticalSeparatorWidth {
            get {
                if (!IsVisible)
                    return 0;
                return Painter.ViewAndScrollbarVerticalSeparatorWidth;
            }
        }
        public SchedulerVerticalPanelContainer(SchedulerControl control, bool visibility, bool isInFront, int panelWidth) : base(control, visibility, isInFront, panelWidth) {
        }
        /// <summary>
        /// Width 18, top 50, offset 17, client right 600 and bottom 400 give (582, 50, 18, 333)
        /// before mirroring.
        /// </summary>
        public override Rectangle CalculateBounds(Rectangle clientBounds, int verticalOffset) {
            int panelWidth = PanelSize;
            int top = ControlActiveView.CalculateVerticalDateTimeScrollBarTop();
            return CoordConverter.Transform(clientBounds, new Rectangle(
                clientBounds.Right - panelWidth,
                top,
                panelWidth,
                clientBounds.Bottom - verticalOffset - top));
        }
        public override Rectangle ExcludeBoundsFromClientBounds(Rectangle clientBounds) {
            SchedulerControl control = ControlActiveView.Control;
            int cornerSize = 0;
            // With touch scroll bars, the corner space is reserved only while a vertical resource
            // navigator is visible.
            if (!control.IsTouchScrollBar || (control.ResourceNavigator.Visible && control.ResourceNavigator.Vertical))
                cornerSize = CornerSize;
            // The trimmed rectangle is mirrored against the original client bounds, so in
            // right-to-left layouts the removed strip ends up on the left.
            return CoordConverter.Transform(clientBounds, RectUtils.CutFromRight(clientBounds, cornerSize + VerticalSeparatorWidth));
        }
        protected override Rectangle CalculateSeparatorBounds(Rectangle viewBounds, int verticalOffset) {
            // The separator sits just right of the view and is lengthened by the offset by which
            // the panel was shortened.
            return new Rectangle(viewBounds.Right, viewBounds.Top, VerticalSeparatorWidth, viewBounds.Height + verticalOffset);
        }
    }
}
