/*
 * Right-to-left timeline hot zone on the forward side. Its zone covers the first active cell's
 * rows, from that cell's left edge out to a very large x. Auto-scroll calls ScrollBackward with a
 * placeholder event carrying no buttons and zero coordinates.
 */
using CYMENEX.Portable.Input;
using System.Drawing;
using CYMENEX.XtraScheduler.Drawing;

namespace CYMENEX.XtraScheduler.Native {
    #region SchedulerTimelineViewScrollForwardHotZoneRTL
    public class SchedulerTimelineViewScrollForwardHotZoneRTL : SchedulerTimelineViewScrollForwardHotZone {
        public SchedulerTimelineViewScrollForwardHotZoneRTL(WinFormsSchedulerMouseHandler mouseHandler)
            : base(mouseHandler) {
        }
        protected override Rectangle CalculateHotZoneBounds() {
            SchedulerViewCellBaseCollection cells = GetActiveCells();
            int count = cells.Count;
            // With no active cells the zone is empty and cannot be hit.
            if (count == 0)
                return Rectangle.Empty;
            Rectangle firstCellBounds = cells[0].Bounds;
            return Rectangle.FromLTRB(firstCellBounds.Left, firstCellBounds.Top, 536870911, firstCellBounds.Bottom);
        }
        public override void PerformAutoScroll() {
            MouseHandler.ScrollBackward(new PortableMouseEventArgs(PortableMouseButtons.None, 0, 0, 0, 0));
        }
    }
    #endregion
}
