/*
 * Year-view hot zones for scrolling resources forward when grouped by resource, each reaching to
 * Int32.MaxValue on the right from an edge taken from month cell containers. Both classes index
 * containers by ViewInfo.MonthCount and expect at least that many containers, each with cells.
 */
using System;
using System.Drawing;
using CYMENEX.XtraScheduler.Native;
using CYMENEX.XtraScheduler.Drawing;
using CYMENEX.XtraScheduler.Internal;
namespace CYMENEX.XtraScheduler.Native {
	#region SchedulerYearViewGroupByResourceForwardHotZone
	public class SchedulerYearViewGroupByResourceForwardHotZone : SchedulerMonthViewGroupByResourceForwardHotZone {
		public SchedulerYearViewGroupByResourceForwardHotZone(WinFormsSchedulerMouseHandler mouseHandler)
			: base(mouseHandler) {
		}
		/// <summary>
		/// Uses the last MonthCount containers; with 24 containers and MonthCount 12, the first
		/// cell of container 12 gives the top, and the last cell of container 23 gives the left
		/// edge and bottom.
		/// </summary>
		protected override Rectangle CalculateHotZoneBounds() {
			int monthCount = ViewInfo.MonthCount;
			SchedulerViewCellContainerCollection cellContainers = ViewInfo.CellContainers;
			int count = cellContainers.Count;
			Rectangle firstContainer = cellContainers[count - monthCount].Cells[0].Bounds;
			SchedulerViewCellBaseCollection cellsOfTheLastContainer = cellContainers[count - 1].Cells;
			Rectangle lastContainer = cellsOfTheLastContainer[cellsOfTheLastContainer.Count - 1].Bounds;
			return Rectangle.FromLTRB(lastContainer.Right, firstContainer.Top, Int32.MaxValue, lastContainer.Bottom);
		}
	}
	#endregion
	#region SchedulerYearViewGroupByResourceForwardHotZoneRTL
	public class SchedulerYearViewGroupByResourceForwardHotZoneRTL : SchedulerYearViewGroupByResourceForwardHotZone {
		public SchedulerYearViewGroupByResourceForwardHotZoneRTL(WinFormsSchedulerMouseHandler mouseHandler)
			: base(mouseHandler) {
		}
		/// <summary>
		/// With MonthCount 12, the first cell of container 0 gives the top, and the first cell of
		/// container 11 gives the left edge and bottom.
		/// </summary>
		protected override Rectangle CalculateHotZoneBounds() {
			int monthCount = ViewInfo.MonthCount;
			SchedulerViewCellContainerCollection cellContainers = ViewInfo.CellContainers;
			Rectangle left = cellContainers[0].Cells[0].Bounds;
			Rectangle right = cellContainers[monthCount - 1].Cells[0].Bounds;
			return Rectangle.FromLTRB(right.Right, left.Top, Int32.MaxValue, right.Bottom);
		}
	}
	#endregion
}
