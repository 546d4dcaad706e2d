/*
 * Year-view hot zones for scrolling resources backward when grouped by resource, each reaching
 * from Int32.MinValue on the left to an edge taken from month cell containers. Both classes index
 * containers by ViewInfo.MonthCount, so they expect at least that many containers, each with
 * cells.
 */
using System;
using System.Drawing;
using CYMENEX.XtraScheduler.Native;
using CYMENEX.XtraScheduler.Drawing;
using CYMENEX.XtraScheduler.Internal;
namespace CYMENEX.XtraScheduler.Native {
	#region SchedulerYearViewGroupByResourceBackwardHotZone
	public class SchedulerYearViewGroupByResourceBackwardHotZone : SchedulerMonthViewGroupByResourceBackwardHotZone {
		public SchedulerYearViewGroupByResourceBackwardHotZone(WinFormsSchedulerMouseHandler mouseHandler)
			: base(mouseHandler) {
		}
		/// <summary>
		/// With MonthCount 12, containers 0 and 11 are used: top from the first cell of container
		/// 0, right edge and bottom from the first cell of container 11.
		/// </summary>
		protected override Rectangle CalculateHotZoneBounds() {
			int monthCount = ViewInfo.MonthCount;
			SchedulerViewCellContainerCollection cellContainers = ViewInfo.CellContainers;
			Rectangle firstContainer = cellContainers[0].Cells[0].Bounds;
			Rectangle secondContainer = cellContainers[monthCount - 1].Cells[0].Bounds;
			return Rectangle.FromLTRB(Int32.MinValue, firstContainer.Top, secondContainer.Left, secondContainer.Bottom);
		}
	}
	#endregion
	#region SchedulerYearViewGroupByResourceBackwardHotZoneRTL
	public class SchedulerYearViewGroupByResourceBackwardHotZoneRTL : SchedulerYearViewGroupByResourceBackwardHotZone {
		public SchedulerYearViewGroupByResourceBackwardHotZoneRTL(WinFormsSchedulerMouseHandler mouseHandler)
			: base(mouseHandler) {
		}
		/// <summary>
		/// Uses the last MonthCount containers; with 24 containers and MonthCount 12, the last cell
		/// of container 12 gives the top and right edge, and the last cell of container 23 gives
		/// the bottom.
		/// </summary>
		protected override Rectangle CalculateHotZoneBounds() {
			int monthCount = ViewInfo.MonthCount;
			SchedulerViewCellContainerCollection cellContainers = ViewInfo.CellContainers;
			int count = cellContainers.Count;
			SchedulerViewCellBaseCollection cellsOfTheFirstContainer = cellContainers[count - monthCount].Cells;
			Rectangle left = cellsOfTheFirstContainer[cellsOfTheFirstContainer.Count - 1].Bounds;
			SchedulerViewCellBaseCollection cellsOfTheSecondContainer = cellContainers[count - 1].Cells;
			Rectangle right = cellsOfTheSecondContainer[cellsOfTheSecondContainer.Count - 1].Bounds;
			return Rectangle.FromLTRB(Int32.MinValue, left.Top, left.Left, right.Bottom);
		}
	}
	#endregion
}
