/*
 * Right-to-left resource-scroll hot zones for month views. The date-grouped forward zone lies
 * below the active cells. The resource-grouped zones use WeekCount as the number of container rows
 * per resource: the backward zone is left of the last resource's rows and triggers
 * ScrollResourceForward, and the forward zone is right of the first resource's rows and triggers
 * ScrollResourceBackward. Scrolling gets a placeholder event with no buttons and zero coordinates.
 */
using CYMENEX.XtraScheduler.Drawing;
using CYMENEX.Portable.Input;
using System.Drawing;

namespace CYMENEX.XtraScheduler.Native {
    #region SchedulerMonthViewGroupByDateScrollResourceForwardHotZoneRTL
    public class SchedulerMonthViewGroupByDateScrollResourceForwardHotZoneRTL : SchedulerMonthViewGroupByDateScrollResourceForwardHotZone {
        public SchedulerMonthViewGroupByDateScrollResourceForwardHotZoneRTL(WinFormsSchedulerMouseHandler mouseHandler)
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
            // Spans from the last cell's left edge to the first cell's right edge, and from the
            // last cell's bottom downward to a very large y.
            return Rectangle.FromLTRB(lastCellBounds.Left, lastCellBounds.Bottom, firstCellBounds.Right, 536870911);
        }
    }
    #endregion

    #region SchedulerMonthViewGroupByResourceBackwardHotZoneRTL
    public class SchedulerMonthViewGroupByResourceBackwardHotZoneRTL : SchedulerMonthViewGroupByResourceBackwardHotZone {
        public SchedulerMonthViewGroupByResourceBackwardHotZoneRTL(WinFormsSchedulerMouseHandler mouseHandler)
            : base(mouseHandler) {
        }
        /// <summary>
        /// There is no empty check, so at least WeekCount containers, each with cells, must exist
        /// or indexing throws.
        /// </summary>
        protected override Rectangle CalculateHotZoneBounds() {
            int rowCount = ViewInfo.WeekCount;
            SchedulerViewCellContainerCollection containers = ViewInfo.CellContainers;
            int count = containers.Count;
            // count − rowCount is the first row of the last resource's block; with 10 containers
            // and 5 weeks that is index 5, and the zone top comes from its last cell.
            SchedulerViewCellBaseCollection firstContainerCells = containers[count - rowCount].Cells;
            Rectangle firstCellBounds = firstContainerCells[firstContainerCells.Count - 1].Bounds;

            SchedulerViewCellBaseCollection lastContainerCells = containers[count - 1].Cells;
            Rectangle lastCellBounds = lastContainerCells[lastContainerCells.Count - 1].Bounds;

            // Open on the left from int.MinValue to that cell's left edge, spanning the block's
            // rows from top to bottom.
            return Rectangle.FromLTRB(int.MinValue, firstCellBounds.Top, firstCellBounds.Left, lastCellBounds.Bottom);
        }
        public override bool CanActivate(Point mousePosition) {
            if (!base.CanActivate(mousePosition))
                return false;
            // Beyond the base test, the pointer must also be at or left of the zone's right edge.
            return mousePosition.X <= Bounds.Right;
        }
        protected override void Execute() {
            WinFormsSchedulerMouseHandler mouseHandler = MouseHandler as WinFormsSchedulerMouseHandler;
            mouseHandler.ScrollResourceForward(new PortableMouseEventArgs(PortableMouseButtons.None, 0, 0, 0, 0));
        }
    }
    #endregion

    #region SchedulerMonthViewGroupByResourceForwardHotZoneRTL
    public class SchedulerMonthViewGroupByResourceForwardHotZoneRTL : SchedulerMonthViewGroupByResourceForwardHotZone {
        public SchedulerMonthViewGroupByResourceForwardHotZoneRTL(WinFormsSchedulerMouseHandler mouseHandler)
            : base(mouseHandler) {
        }
        /// <summary>
        /// Rows 0 to WeekCount − 1 form the first resource's block; the first cell of its first and
        /// last rows bound the zone vertically.
        /// </summary>
        protected override Rectangle CalculateHotZoneBounds() {
            int rowCount = ViewInfo.WeekCount;
            SchedulerViewCellContainerCollection containers = ViewInfo.CellContainers;
            SchedulerViewCellBase firstContainerCell = containers[0].Cells[0];
            SchedulerViewCellBase lastContainerCell = containers[rowCount - 1].Cells[0];

            Rectangle firstCellBounds = firstContainerCell.Bounds;
            Rectangle lastCellBounds = lastContainerCell.Bounds;

            // Runs from the right edge of the last row's first cell out to int.MaxValue.
            return Rectangle.FromLTRB(lastCellBounds.Right, firstCellBounds.Top, int.MaxValue, lastCellBounds.Bottom);
        }
        protected override void Execute() {
            WinFormsSchedulerMouseHandler mouseHandler = MouseHandler as WinFormsSchedulerMouseHandler;
            mouseHandler.ScrollResourceBackward(new PortableMouseEventArgs(PortableMouseButtons.None, 0, 0, 0, 0));
        }
    }
    #endregion
}
