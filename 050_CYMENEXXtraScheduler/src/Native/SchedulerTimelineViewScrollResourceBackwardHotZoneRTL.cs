/*
 * Right-to-left timeline hot zone for scrolling resources backward. Horizontally it spans from the
 * last active cell's left edge to the first cell's right edge. Vertically it runs from far above
 * down to the first cell's top, so it lies entirely above the cells.
 */
using CYMENEX.XtraScheduler.Drawing;
using System.Drawing;
using CYMENEX.Portable.Input;

namespace CYMENEX.XtraScheduler.Native {
    #region SchedulerTimelineViewScrollResourceBackwardHotZoneRTL
    public class SchedulerTimelineViewScrollResourceBackwardHotZoneRTL : SchedulerTimelineViewScrollResourceBackwardHotZone {
        public SchedulerTimelineViewScrollResourceBackwardHotZoneRTL(WinFormsSchedulerMouseHandler mouseHandler)
            : base(mouseHandler) {
        }
        protected override Rectangle CalculateHotZoneBounds() {
            SchedulerViewCellBaseCollection cells = GetActiveCells();
            int count = cells.Count;
            // With no active cells the zone is empty and cannot be hit.
            if (count == 0)
                return Rectangle.Empty;
            Rectangle lastCellBounds = cells[count - 1].Bounds;
            Rectangle firstCellBounds = cells[0].Bounds;
            return Rectangle.FromLTRB(lastCellBounds.Left, -536870912, firstCellBounds.Right, firstCellBounds.Top);
        }
    }
    #endregion
}
