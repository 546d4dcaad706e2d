/*
 * Lays out a horizontal panel strip along the bottom of the client area, together with its
 * separator from the view. Bounds, corner reservation and separator height all collapse to zero or
 * nothing when the panel is hidden. The panel rectangle is built in left-to-right terms and then
 * mirrored through the painter's coordinate converter.
 */
using System.Drawing;
using CYMENEX.XtraScheduler.Drawing;

namespace CYMENEX.XtraScheduler.Native {
    public class SchedulerHorizontalPanelContainer : SchedulerPanelContainer {
        public int HorizontalSeparatorHeight {
            get {
                if (!IsVisible)
                    return 0;
                return Painter.ViewAndScrollbarHorizontalSeparatorHeight;
            }
        }
        public SchedulerHorizontalPanelContainer(SchedulerControl control, bool visibility, bool isInFront, int panelHeight)
            : base(control, visibility, isInFront, panelHeight) {
        }
        /// <summary>
        /// Panel height 20, offset 17, client 0..500 wide with bottom 400 gives (0, 380, 483, 20)
        /// before mirroring.
        /// </summary>
        public override Rectangle CalculateBounds(Rectangle clientBounds, int horizontalOffset) {
            int panelHeight = PanelSize;
            return CoordConverter.Transform(clientBounds, new Rectangle(
                clientBounds.Left,
                clientBounds.Bottom - panelHeight,
                clientBounds.Width - horizontalOffset, panelHeight));
        }
        public override Rectangle ExcludeBoundsFromClientBounds(Rectangle clientBounds) {
            SchedulerControl control = ControlActiveView.Control;
            int cornerSize = 0;
            // With touch scroll bars, the corner space is reserved only while a horizontal
            // resource navigator is visible.
            if (!control.IsTouchScrollBar || (control.ResourceNavigator.Visible && !control.ResourceNavigator.Vertical))
                cornerSize = CornerSize;
            return RectUtils.CutFromBottom(clientBounds, cornerSize + HorizontalSeparatorHeight);
        }
        protected override Rectangle CalculateSeparatorBounds(Rectangle viewBounds, int horizontalOffset) {
            // The separator sits just below the view and is widened by the offset by which the
            // panel was narrowed.
            return new Rectangle(viewBounds.Left, viewBounds.Bottom,
                viewBounds.Width + horizontalOffset, HorizontalSeparatorHeight);
        }
    }
}
