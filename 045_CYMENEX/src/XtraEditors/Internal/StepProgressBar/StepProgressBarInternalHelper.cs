using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using CYMENEX.XtraEditors.Internal.StepProgressBar.ViewInfo;
using CYMENEX.Utils.Extensions;

namespace CYMENEX.XtraEditors.Internal.StepProgressBar {
    [EditorBrowsable(EditorBrowsableState.Never)]
    public static class StepProgressBarInternalHelper {
        /// <summary>
        /// Returns the bounds of the StepProgressBarItem relative to the StepProgressBar.
        /// </summary>
        /// <param name="item">The target item.</param>
        /// <returns> The bounds of the StepProgressBarItem relative to the StepProgressBar.</returns>
        public static Rectangle GetItemBounds(StepProgressBarItem item) {
            // item must not be null; the result is Rectangle.Empty until the item has view info.
            return item.ViewInfo != null
                ? item.ViewInfo.Bounds
                : Rectangle.Empty;
        }
        /// <summary>
        /// Returns the bounds of the StepProgressBarItem relative to the parent StepProgressBar's paint origin.
        /// </summary>
        /// <param name="item">The target item.</param>
        /// <returns>The bounds of the StepProgressBarItem relative to the parent StepProgressBar's paint origin.</returns>
        public static Rectangle GetItemPaintBounds(StepProgressBarItem item) {
            // Also Empty while the owner control is hidden, so a hidden bar reports no paint area.
            if(item.ViewInfo != null && item.ViewInfo.OwnerControl != null && item.ViewInfo.OwnerControl.Visible) {
                // The scroll offset is applied to the layout bounds along the bar's orientation
                // only.
                int scrollOffset = item.ViewInfo.ControlViewInfo.Scroll.GetScrollOffset();
                var scrollOffsetPoint = GetScrollPointOffset(scrollOffset, item.ViewInfo.OwnerControl.Orientation);
                return item.ViewInfo.Bounds.WithOffset(scrollOffsetPoint);
            }
            return Rectangle.Empty;
        }
        
        /// <summary>
        /// Puts the offset on the orientation's axis: 40 with Horizontal gives (40, 0), with
        /// Vertical (0, 40).
        /// </summary>
        public static Point GetScrollPointOffset(int scrollOffset, Orientation orientation) {
            return orientation == Orientation.Horizontal
                ? new Point(scrollOffset, 0)
                : new Point(0, scrollOffset);
        }
    }
}
