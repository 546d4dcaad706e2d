/*
 * Hot zone for a month view grouped by date that scrolls resources backward while the pointer sits
 * above the first row of cells. Its bounds run across the first container's cells and reach far
 * upward. The grouping check comes from the date-grouped base, and every scroll goes through the
 * slow scroller's throttled Execute.
 */
using System;
using System.Drawing;
using CYMENEX.XtraScheduler;
using CYMENEX.XtraScheduler.Drawing;
using CYMENEX.Portable;
using CYMENEX.Portable.Input;

namespace CYMENEX.XtraScheduler.Native {
	public class SchedulerMonthViewGroupByDateScrollResourceBackwardHotZone : SchedulerMonthViewGroupByDateSlowAutoScrollerHotZone {
		public SchedulerMonthViewGroupByDateScrollResourceBackwardHotZone(WinFormsSchedulerMouseHandler mouseHandler)
			: base(mouseHandler) {
		}
		protected override Rectangle CalculateHotZoneBounds() {
			// An empty collection yields Rectangle.Empty, so there is no zone.
			SchedulerViewCellBaseCollection activeCells = GetActiveCells();
			int count = activeCells.Count;
			if (count == 0)
				return Rectangle.Empty;
			Rectangle firstRectBounds = activeCells[0].Bounds;
			Rectangle lastRectBounds = activeCells[count - 1].Bounds;
			// A top of Int32.MinValue / 4 makes the zone open upward while keeping bottom minus
			// top within int range. For example, a first cell with left 10 and a last cell with
			// right 310 and bottom 60 give (10, MinValue/4)–(310, 60).
			return Rectangle.FromLTRB(firstRectBounds.Left, Int32.MinValue / 4, lastRectBounds.Right, lastRectBounds.Bottom);
		}
		protected virtual SchedulerViewCellBaseCollection GetActiveCells() {
			// With no containers, an empty collection is returned.
			if (ViewInfo.CellContainers.Count <= 0)
				return new SchedulerViewCellBaseCollection();
			return ViewInfo.CellContainers[0].Cells;
		}
		protected override Rectangle AdjustHotZoneBounds(Rectangle bounds, Point mousePosition) {
			if (mousePosition.Y <= bounds.Bottom)
				return Rectangle.FromLTRB(bounds.Left, bounds.Top, bounds.Right, mousePosition.Y - 1);
			return bounds;
		}
		public override bool CanActivate(Point mousePosition) {
			if (!base.CanActivate(mousePosition)) return false;
			// Activates only when the pointer is at or above the zone's bottom edge.
			return mousePosition.Y <= Bounds.Bottom;
		}
		/// <summary>
		/// Passes mouse arguments with no button and zero clicks, coordinates and wheel delta.
		/// </summary>
		protected override void Execute() {
			(MouseHandler as WinFormsSchedulerMouseHandler).ScrollResourceBackward(new PortableMouseEventArgs((PortableMouseButtons)0, 0, 0, 0, 0));
		}
	}
}
