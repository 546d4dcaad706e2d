/*
 * Provides the container for the all-day area of a day view that scrolls pixel by pixel: it takes
 * the per-pixel scroll info from the view info, creates and disposes no cells, moves the shared
 * scroll bar on request and computes where appointments may be drawn. The clip rectangle is left
 * unbounded in the reading direction, extended upward by the top extension, then shifted by the
 * scroll offset.
 */
#region Using Directives

namespace CYMENEX.XtraScheduler.Drawing {
    using System;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Windows.Forms;
    using CYMENEX.Utils.Drawing;
    using CYMENEX.XtraEditors;
    using CYMENEX.XtraScheduler.Internal;


    #endregion
    public class AllDayAreaScrollContainer : SchedulerViewCellContainer {
        /// <summary>
        /// Built with null view info, so the shared Empty instance has no ScrollInfo.
        /// </summary>
        static readonly AllDayAreaScrollContainer empty = new AllDayAreaScrollContainer(null);

        public static AllDayAreaScrollContainer Empty { get { return empty; } }

        public AllDayAreaScrollContainer(DayViewInfo viewInfo)
            : base(null)
        {
            // Marks the container as belonging to the all-day resource rather than a real
            // resource.
            Resource = ResourceAllDay.Resource;
            Initialize(viewInfo);
        }

        #region Initialize
        void Initialize(DayViewInfo viewInfo) {
            ScrollInfo = viewInfo != null ? viewInfo.PerPixelScrollInfo : null;
        }
        #endregion

        protected internal override SchedulerViewCellBase CreateCellInstance() {
            return null;
        }

        protected override void DisposeCells() {
        }

        /// <summary>
        /// Does nothing when the controller has no scroll bar.
        /// </summary>
        internal void OnScroll(int increment) {
            ScrollBarBase scrollBar = ScrollController.ScrollBar;
            if (scrollBar == null)
                return;
            // Caps the position so the last page stays full: with Value 10, Maximum 100 and
            // LargeChange 20, an increment of 50 gives 60, but 80 gives min(90, 81) = 81.
            int position = Math.Min(scrollBar.Value + increment, scrollBar.Maximum - scrollBar.LargeChange + 1);
            ScrollController.SetScrollPosition(position);
        }

        protected internal override Rectangle GetAppointmentClipBounds(int scrollOffset) {
            Rectangle clipBounds;
            // For right-to-left the left edge goes to int.MinValue; otherwise the width
            // int.MaxValue - X makes the right edge reach int.MaxValue without overflow.
            if (IsRightToLeft)
                clipBounds = Rectangle.FromLTRB(int.MinValue, ClipBounds.Top, ClipBounds.Right, ClipBounds.Bottom);
            else
                clipBounds = new Rectangle(ClipBounds.X, ClipBounds.Y, int.MaxValue - ClipBounds.X, ClipBounds.Height);
            // With an extension of 5 and a clip top of 100, the top moves to 95 and the height
            // grows by 5, so the bottom stays put.
            Rectangle result = ScrollAreaTopExtensionSize == 0 ? clipBounds : new Rectangle(clipBounds.X, clipBounds.Y - ScrollAreaTopExtensionSize, clipBounds.Width, clipBounds.Height + ScrollAreaTopExtensionSize);
            result.Offset(0, scrollOffset);
            // In relative layout, appointment coordinates are measured from the content's top, so
            // that top is subtracted.
            if (AppointmentLayoutMode == AppointmentLayoutMode.Relative)
                result.Offset(0, -ContentBounds.Y);
            return result;
        }
    }
}
