/*
 * Right-to-left day-view hot zone for resource scrolling on the forward side. Its zone covers the
 * first cell container's rows and runs from that container's right edge out to a very large x.
 * When triggered, it calls the handler's ScrollResourceBackward.
 */
using System;
using System.Drawing;
using CYMENEX.Portable.Input;
using CYMENEX.XtraScheduler.Drawing;

namespace CYMENEX.XtraScheduler.Native {
    #region SchedulerDayViewScrollResourceForwardHotZoneRTL
    public class SchedulerDayViewScrollResourceForwardHotZoneRTL : SchedulerDayViewScrollResourceForwardHotZone {
        public SchedulerDayViewScrollResourceForwardHotZoneRTL(WinFormsSchedulerMouseHandler mouseHandler) : base(mouseHandler) {
        }
        protected override Rectangle CalculateHotZoneBounds() {
            SchedulerViewCellContainerCollection containers = ViewInfo.CellContainers;
            // With no cell containers the zone is empty and cannot be hit.
            if (containers.Count <= 0)
                return Rectangle.Empty;
            Rectangle firstCellBounds = containers[0].Bounds;
            // Starts exactly at the first container's right edge, so nothing of the container
            // itself is inside the zone.
            return Rectangle.FromLTRB(firstCellBounds.Right, firstCellBounds.Top, 536870911, firstCellBounds.Bottom);
        }
        protected override void Execute() {
            WinFormsSchedulerMouseHandler mouseHandler = MouseHandler as WinFormsSchedulerMouseHandler;
            mouseHandler.ScrollResourceBackward(new PortableMouseEventArgs(PortableMouseButtons.None, 0, 0, 0, 0));
        }
    }
    #endregion
}
