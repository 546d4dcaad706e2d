/*
 * Hot zone for a month view grouped by resource that scrolls resources backward while the pointer
 * is left of the first column. Its height runs from the first week row to row WeekCount - 1, and
 * its left edge reaches Int32.MinValue. The resource-grouping check and the throttled Execute come
 * from the base classes.
 */
using System;
using System.Drawing;
using CYMENEX.XtraScheduler;
using CYMENEX.XtraScheduler.Drawing;
using CYMENEX.Portable;
using CYMENEX.Portable.Input;

namespace CYMENEX.XtraScheduler.Native {
	public class SchedulerMonthViewGroupByResourceBackwardHotZone : SchedulerMonthViewGroupByResourceSlowAutoScrollerHotZone {
		public SchedulerMonthViewGroupByResourceBackwardHotZone(WinFormsSchedulerMouseHandler mouseHandler)
			: base(mouseHandler) {
		}		
		protected override Rectangle CalculateHotZoneBounds() {
			int weeksCount = ViewInfo.WeekCount;
			SchedulerViewCellContainerCollection allContainers = ViewInfo.CellContainers;
			// Reads containers without checking that any exist, so at least WeekCount containers
			// are required.
			Rectangle firstRectBounds = allContainers[0].Cells[0].Bounds;
			Rectangle lastRectBounds = allContainers[weeksCount - 1].Cells[0].Bounds;
			// The right edge is the left edge of the first cell in week row WeekCount - 1.
			return Rectangle.FromLTRB(Int32.MinValue, firstRectBounds.Top, lastRectBounds.Left, lastRectBounds.Bottom);
		}
		protected override Rectangle AdjustHotZoneBounds(Rectangle bounds, Point mousePosition) {
			// A pointer at Point.Empty leaves the bounds unchanged. Otherwise the left edge moves
			// to one pixel left of the pointer.
			if (mousePosition != Point.Empty && mousePosition.X <= bounds.Right)
				return Rectangle.FromLTRB(mousePosition.X - 1, bounds.Top, bounds.Right, bounds.Bottom);
			return bounds;
		}
		public override bool CanActivate(Point mousePosition) {
			if (!base.CanActivate(mousePosition)) return false;
			// Activates only at or left of the zone's right edge.
			return mousePosition.X <= Bounds.Right;
		}
		protected override void Execute() {
			(MouseHandler as WinFormsSchedulerMouseHandler).ScrollResourceBackward(new PortableMouseEventArgs((PortableMouseButtons)0, 0, 0, 0, 0));
		}
	}
}
