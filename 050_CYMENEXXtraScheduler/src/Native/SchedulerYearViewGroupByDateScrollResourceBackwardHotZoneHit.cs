/*
 * Year-view hot zones for scrolling resources backward when grouped by date; the plain class uses
 * the month-view behaviour, and the RTL class derives its rectangle from the active cells.
 */
using System;
using System.Drawing;
using CYMENEX.XtraScheduler.Native;
using CYMENEX.XtraScheduler.Internal;
using CYMENEX.XtraScheduler.Drawing;
namespace CYMENEX.XtraScheduler.Native {
	#region SchedulerYearViewGroupByDateScrollResourceBackwardHotZone
	public class SchedulerYearViewGroupByDateScrollResourceBackwardHotZone : SchedulerMonthViewGroupByDateScrollResourceBackwardHotZone {
		public SchedulerYearViewGroupByDateScrollResourceBackwardHotZone(WinFormsSchedulerMouseHandler mouseHandler)
			: base(mouseHandler) {
		}
	}
	#endregion
	#region SchedulerYearViewGroupByDateScrollResourceBackwardHotZoneRTL
	public class SchedulerYearViewGroupByDateScrollResourceBackwardHotZoneRTL : SchedulerYearViewGroupByDateScrollResourceBackwardHotZone {
		public SchedulerYearViewGroupByDateScrollResourceBackwardHotZoneRTL(WinFormsSchedulerMouseHandler mouseHandler)
			: base(mouseHandler) {
		}
		/// <summary>
		/// Spans from the left edge of the last active cell to the right edge of the first, from
		/// far above down to the first cell's bottom; no cells gives an empty rectangle. A quarter
		/// of Int32.MinValue keeps bottom minus top within int range.
		/// </summary>
		protected override Rectangle CalculateHotZoneBounds() {
			SchedulerViewCellBaseCollection cells = GetActiveCells();
			int count = cells.Count;
			if (count == 0)
				return Rectangle.Empty;
			Rectangle secondTopLeft = cells[count - 1].Bounds;
			Rectangle lastTopLeft = cells[0].Bounds;
			return Rectangle.FromLTRB(secondTopLeft.Left, Int32.MinValue / 4, lastTopLeft.Right, lastTopLeft.Bottom);
		}
	}
	#endregion
}
