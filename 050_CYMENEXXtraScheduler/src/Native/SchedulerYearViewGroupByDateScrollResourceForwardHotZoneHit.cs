/*
 * Year-view hot zones for scrolling resources forward when grouped by date; the plain class uses
 * the month-view behaviour, and the RTL class builds its rectangle from the active cells.
 */
using System;
using System.Drawing;
using CYMENEX.XtraScheduler.Native;
using CYMENEX.XtraScheduler.Internal;
using CYMENEX.XtraScheduler.Drawing;
namespace CYMENEX.XtraScheduler.Native {
	#region SchedulerYearViewGroupByDateScrollResourceForwardHotZone
	public class SchedulerYearViewGroupByDateScrollResourceForwardHotZone : SchedulerMonthViewGroupByDateScrollResourceForwardHotZone {
		public SchedulerYearViewGroupByDateScrollResourceForwardHotZone(WinFormsSchedulerMouseHandler mouseHandler)
			: base(mouseHandler) {
		}
	}
	#endregion
	#region SchedulerYearViewGroupByDateScrollResourceForwardHotZoneRTL
	public class SchedulerYearViewGroupByDateScrollResourceForwardHotZoneRTL : SchedulerYearViewGroupByDateScrollResourceForwardHotZone {
		public SchedulerYearViewGroupByDateScrollResourceForwardHotZoneRTL(WinFormsSchedulerMouseHandler mouseHandler)
			: base(mouseHandler) {
		}
		/// <summary>
		/// Spans from the left edge of the last active cell to the right edge of the first, from
		/// the last cell's bottom far downward; no cells gives an empty rectangle. A quarter of
		/// Int32.MaxValue keeps bottom minus top within int range.
		/// </summary>
		protected override Rectangle CalculateHotZoneBounds() {
			SchedulerViewCellBaseCollection cells = GetActiveCells();
			int count = cells.Count;
			if (count == 0)
				return Rectangle.Empty;
			Rectangle secondTopLeft = cells[count - 1].Bounds;
			Rectangle lastTopLeft = cells[0].Bounds;
			return Rectangle.FromLTRB(secondTopLeft.Left, secondTopLeft.Bottom, lastTopLeft.Right, Int32.MaxValue / 4);
		}
	}
	#endregion
}
