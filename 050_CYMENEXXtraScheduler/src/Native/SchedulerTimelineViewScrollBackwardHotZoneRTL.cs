/*
 * Right-to-left timeline hot zone on the backward side. Its zone covers the last active cell's
 * rows, from far left up to that cell's right edge. Auto-scroll calls ScrollForward, and only
 * while CanScroll allows it.
 */
using CYMENEX.Portable.Input;
using System.Drawing;
using CYMENEX.XtraScheduler.Drawing;

namespace CYMENEX.XtraScheduler.Native {
    #region SchedulerTimelineViewScrollBackwardHotZoneRTL
    public class SchedulerTimelineViewScrollBackwardHotZoneRTL : SchedulerTimelineViewScrollBackwardHotZone {
        public SchedulerTimelineViewScrollBackwardHotZoneRTL(WinFormsSchedulerMouseHandler mouseHandler)
            : base(mouseHandler) {
        }
        protected override Rectangle CalculateHotZoneBounds() {
            SchedulerViewCellBaseCollection cells = GetActiveCells();
            int count = cells.Count;
            // With no active cells the zone is empty and cannot be hit.
            if (count == 0)
                return Rectangle.Empty;
            Rectangle lastCellBounds = cells[count - 1].Bounds;
            // The zone includes the whole last cell, not just the space left of it.
            return Rectangle.FromLTRB(-536870912, lastCellBounds.Top, lastCellBounds.Right, lastCellBounds.Bottom);
        }
        public override void PerformAutoScroll() {
            if (!CanScroll)
                return;
            MouseHandler.ScrollForward(new PortableMouseEventArgs(PortableMouseButtons.None, 0, 0, 0, 0));
        }
    }
    #endregion
}
