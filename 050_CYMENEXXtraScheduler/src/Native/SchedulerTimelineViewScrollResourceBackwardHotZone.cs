/*
 * Timeline hot zone that scrolls resources backward while the pointer is above the first
 * container's cells. Its bounds span those cells horizontally, reach far upward and end
 * HotZoneHeight below the top of the last cell. This override ignores the selection bar, unlike
 * the base GetActiveCells.
 */
using System;
using System.Drawing;
using CYMENEX.XtraScheduler;
using CYMENEX.XtraScheduler.Drawing;
using CYMENEX.Portable;
using CYMENEX.Portable.Input;

namespace CYMENEX.XtraScheduler.Native {
	public class SchedulerTimelineViewScrollResourceBackwardHotZone : SchedulerTimelineViewSlowAutoScrollerHotZone {
		public SchedulerTimelineViewScrollResourceBackwardHotZone(WinFormsSchedulerMouseHandler mouseHandler)
			: base(mouseHandler) {
		}
		/// <summary>
		/// Always uses the first container, even when the selection bar is visible.
		/// </summary>
		protected internal override SchedulerViewCellBaseCollection GetActiveCells() {
			if (ViewInfo.CellContainers.Count <= 0)
				return new SchedulerViewCellBaseCollection();
			return ViewInfo.CellContainers[0].Cells;
		}
		protected override System.Drawing.Rectangle CalculateHotZoneBounds() {
			SchedulerViewCellBaseCollection activeCells = GetActiveCells();
			int count = activeCells.Count;
			if (count == 0)
				return Rectangle.Empty;
			Rectangle firstRectBounds = activeCells[0].Bounds;
			Rectangle lastRectBounds = activeCells[count - 1].Bounds;
			// The bottom is the last cell's top plus HotZoneHeight, so the zone overlaps the top
			// of the row. The top of Int32.MinValue / 4 keeps the height within int range.
			return Rectangle.FromLTRB(firstRectBounds.Left, Int32.MinValue / 4, lastRectBounds.Right, lastRectBounds.Top + HotZoneHeight);
		}
		protected override Rectangle AdjustHotZoneBounds(Rectangle bounds, Point mousePosition) {
			if (mousePosition.Y <= bounds.Bottom)
				return Rectangle.FromLTRB(bounds.Left, bounds.Top, bounds.Right, mousePosition.Y - 1);
			return bounds;
		}
		protected override bool CanActivateCore(Point mousePosition) {
			// Activates only at or above the zone's bottom edge.
			return mousePosition.Y <= Bounds.Bottom;
		}
		/// <summary>
		/// Scrolls resources backward with mouse arguments that have no button, zero clicks and
		/// zero coordinates.
		/// </summary>
		protected override void Execute() {
			(MouseHandler as WinFormsSchedulerMouseHandler).ScrollResourceBackward(new PortableMouseEventArgs((PortableMouseButtons)0, 0, 0, 0, 0));
		}
	}
}
