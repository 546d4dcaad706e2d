/*
 * Hot zone for a month view grouped by resource that scrolls resources forward while the pointer
 * is right of the last cell. Its vertical span starts at the first of the last WeekCount
 * containers and ends at the bottom of the final container, and its right edge reaches
 * Int32.MaxValue. The grouping check and the throttling come from the base classes.
 */
using System;
using System.Drawing;
using CYMENEX.XtraScheduler;
using CYMENEX.XtraScheduler.Drawing;
using CYMENEX.Portable;
using CYMENEX.Portable.Input;

namespace CYMENEX.XtraScheduler.Native {
	public class SchedulerMonthViewGroupByResourceForwardHotZone : SchedulerMonthViewGroupByResourceSlowAutoScrollerHotZone {
		public SchedulerMonthViewGroupByResourceForwardHotZone(WinFormsSchedulerMouseHandler mouseHandler)
			: base(mouseHandler) {
		}		
		protected override Rectangle CalculateHotZoneBounds() {
			int weeksCount = ViewInfo.WeekCount;
			SchedulerViewCellContainerCollection allContainers = ViewInfo.CellContainers;
			int containersCount = allContainers.Count;
			// Index count - WeekCount picks the first of the last WeekCount containers. For
			// example, 12 containers and 6 weeks give index 6.
			Rectangle firstRectBounds = allContainers[containersCount - weeksCount].Cells[0].Bounds;
			SchedulerViewCellBaseCollection lastRowCells = allContainers[containersCount - 1].Cells;
			Rectangle lastRectBounds = lastRowCells[lastRowCells.Count - 1].Bounds;
			// The left edge is the right edge of the last cell in the final container.
			return Rectangle.FromLTRB(lastRectBounds.Right, firstRectBounds.Top, Int32.MaxValue, lastRectBounds.Bottom);
		}
		protected override Rectangle AdjustHotZoneBounds(Rectangle bounds, Point mousePosition) {
			// A pointer at Point.Empty leaves the bounds unchanged.
			if (mousePosition != Point.Empty && mousePosition.X >= bounds.Left)
				return Rectangle.FromLTRB(bounds.Left, bounds.Top, bounds.Right, mousePosition.Y - 1);
			return bounds;
		}
		public override bool CanActivate(Point mousePosition) {
			if (!base.CanActivate(mousePosition)) return false;
			// Activates only at or right of the zone's left edge.
			return mousePosition.X >= Bounds.Left;
		}
		protected override void Execute() {
			(MouseHandler as WinFormsSchedulerMouseHandler).ScrollResourceForward(new PortableMouseEventArgs((PortableMouseButtons)0, 0, 0, 0, 0));
		}
	}
}
