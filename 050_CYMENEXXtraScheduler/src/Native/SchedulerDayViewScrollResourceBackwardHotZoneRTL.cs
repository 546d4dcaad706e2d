/*
 * Right-to-left day-view hot zone for resource scrolling on the backward side. Its zone covers the
 * last cell container's rows and runs from far to the left up to 10 pixels past that container's
 * left edge. When triggered, it calls the handler's ScrollResourceForward, not the backward one.
 */
using System;
using System.Drawing;
using CYMENEX.Portable.Input;
using CYMENEX.XtraScheduler.Drawing;

namespace CYMENEX.XtraScheduler.Native {
    #region SchedulerDayViewScrollResourceBackwardHotZoneRTL
    public class SchedulerDayViewScrollResourceBackwardHotZoneRTL : SchedulerDayViewScrollResourceBackwardHotZone {
        public SchedulerDayViewScrollResourceBackwardHotZoneRTL(WinFormsSchedulerMouseHandler mouseHandler) : base(mouseHandler) {
        }
        protected override Rectangle CalculateHotZoneBounds() {
            SchedulerViewCellContainerCollection containers = ViewInfo.CellContainers;
            // With no cell containers the zone is empty and cannot be hit.
            if (containers.Count <= 0)
                return Rectangle.Empty;
            Rectangle lastCellBounds = containers[containers.Count - 1].Bounds;
            // The very negative left edge leaves the zone open toward the left; only the right
            // edge depends on the layout.
            return Rectangle.FromLTRB(-536870912, lastCellBounds.Top, lastCellBounds.Left + 10, lastCellBounds.Bottom);
        }
        protected override void Execute() {
            WinFormsSchedulerMouseHandler mouseHandler = MouseHandler as WinFormsSchedulerMouseHandler;
            // The scroll call gets a placeholder event with no buttons and zero coordinates.
            mouseHandler.ScrollResourceForward(new PortableMouseEventArgs(PortableMouseButtons.None, 0, 0, 0, 0));
        }
    }
    #endregion
}
