/*
 * Mirror of the backward date-grouped zone: in a month view grouped by date, it scrolls resources
 * forward while the pointer is below the last container's cells. The bounds start at the bottom of
 * those cells and extend far downward. The grouping check and the throttling come from the base
 * classes.
 */
using System;
using System.Drawing;
using CYMENEX.XtraScheduler;
using CYMENEX.XtraScheduler.Drawing;
using CYMENEX.Portable;
using CYMENEX.Portable.Input;

namespace CYMENEX.XtraScheduler.Native {
	public class SchedulerMonthViewGroupByDateScrollResourceForwardHotZone : SchedulerMonthViewGroupByDateSlowAutoScrollerHotZone {
		public SchedulerMonthViewGroupByDateScrollResourceForwardHotZone(WinFormsSchedulerMouseHandler mouseHandler)
			: base(mouseHandler) {
		}
		protected override Rectangle CalculateHotZoneBounds() {
			SchedulerViewCellBaseCollection activeCells = GetActiveCells();
			int count = activeCells.Count;
			if (count == 0)
				return Rectangle.Empty;
			Rectangle firstRectBounds = activeCells[0].Bounds;
			Rectangle lastRectBounds = activeCells[count - 1].Bounds;
			// A bottom of Int32.MaxValue / 4 keeps the zone open downward without overflowing the
			// height. For example, a first cell with left 10 and bottom 400 and a last cell with
			// right 310 give (10, 400)–(310, MaxValue/4).
			return Rectangle.FromLTRB(firstRectBounds.Left, firstRectBounds.Bottom, lastRectBounds.Right, Int32.MaxValue / 4);
		}
		protected virtual SchedulerViewCellBaseCollection GetActiveCells() {
			int containersCount = ViewInfo.CellContainers.Count;
			if (containersCount <= 0)
				return new SchedulerViewCellBaseCollection();
			// Uses the last container, which is the bottom row, where the backward zone uses the
			// first.
			return ViewInfo.CellContainers[containersCount - 1].Cells;
		}
		protected override Rectangle AdjustHotZoneBounds(Rectangle bounds, Point mousePosition) {
			if (mousePosition.Y >= bounds.Top)
				return Rectangle.FromLTRB(bounds.Left, mousePosition.Y + 1, bounds.Right, bounds.Bottom);
			return bounds;
		}
		public override bool CanActivate(Point mousePosition) {
			if (!base.CanActivate(mousePosition)) return false;
			// Activates only when the pointer is at or below the zone's top edge.
			return mousePosition.Y >= Bounds.Top;
		}
		protected override void Execute() {
			(MouseHandler as WinFormsSchedulerMouseHandler).ScrollResourceForward(new PortableMouseEventArgs((PortableMouseButtons)0, 0, 0, 0, 0));
		}
	}
}
