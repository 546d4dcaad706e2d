/*
 * Three day-view cell layout calculators, one per grouping (by date, none, by resource), each
 * decide whether the all-day area takes the resource color, which preliminary headers anchor the
 * cells, and how a column index maps to a resource color index; the by-date calculator also sets
 * column borders.
 */
#region Using Directives
using System;
using CYMENEX.Utils;
using CYMENEX.Utils.Drawing;
#endregion
namespace CYMENEX.XtraScheduler.Drawing {
	#region DayViewGroupByDateCellsLayoutCalculator
	public class DayViewGroupByDateCellsLayoutCalculator : DayViewGroupCellsLayoutCalculator {
		public DayViewGroupByDateCellsLayoutCalculator(GraphicsCache cache, SchedulerViewInfoBase viewInfo, ViewPainterBase painter)
			: base(cache, viewInfo, painter) {
		}
		protected internal override bool ShouldPaintAllDayAreaWithResourceColor { get { return true; } }
		protected internal override SchedulerHeaderCollection AnchorHeaders { get { return ViewInfo.PreliminaryLayoutResult.ResourceHeaders; } }
		/// <summary>
		/// The modulo cycles through the visible resources column by column: with 3 visible
		/// resources, column 4 gives 4 % 3 = 1.
		/// </summary>
		protected internal override int GetResourceColorIndexFromColumnIndex(int columnIndex) {
			return columnIndex % ViewInfo.VisibleResources.Count;
		}
		/// <summary>
		/// Every column's borders are reset first; when enhanced calculation is off or there are no
		/// columns, that reset is the whole result.
		/// </summary>
		protected internal override void InitializeContainerBorders(SchedulerViewCellContainerCollection columns) {
			int count = columns.Count;
			bool enhancedBorderCalculation = ViewInfo.EnhancedBorderCalculation;
			for (int i = 0; i < count; i++) {
				SchedulerViewCellContainer container = columns[i];
				ResetContainerBorders(container);
			}
			if (!enhancedBorderCalculation || count == 0)
				return;
			for (int i = 0; i < count; i++) {
				SchedulerViewCellContainer container = columns[i];
				SchedulerViewCellContainer nextContainer = (i < count - 1) ? columns[i + 1] : null;
				ResetContainerBorders(container);
				// Only the first column's left border depends on the near time rulers; every other
				// column gets one.
				container.HasLeftBorder = (i == 0) ? ViewInfo.HasNearTimeRulers : true;
				bool hasRightBorder = false;
				if (nextContainer != null) {
					if (ViewInfo.HasVerticalSeparator) {
						DateTime start = container.Interval.Start;
						DateTime nextStart = nextContainer.Interval.Start;
						// With a vertical separator, a right border is drawn only where the next
						// column's interval starts at a different time, so columns sharing a start
						// stay unseparated.
						hasRightBorder = start != nextStart;
					}
				}
				container.HasRightBorder = hasRightBorder;
			}
			// This overrides the loop's value for the last column, which never has a next
			// container.
			columns[count - 1].HasRightBorder = ViewInfo.HasFarTimeRulers;
		}
	}
	#endregion
	#region DayViewGroupByNoneCellsLayoutCalculator
	public class DayViewGroupByNoneCellsLayoutCalculator : DayViewGroupCellsLayoutCalculator {
		public DayViewGroupByNoneCellsLayoutCalculator(GraphicsCache cache, SchedulerViewInfoBase viewInfo, ViewPainterBase painter)
			: base(cache, viewInfo, painter) {
		}
	  protected internal override bool ShouldPaintAllDayAreaWithResourceColor { get { return false; } }
		protected internal override SchedulerHeaderCollection AnchorHeaders { get { return ViewInfo.PreliminaryLayoutResult.DateHeaders; } }
		protected internal override int GetResourceColorIndexFromColumnIndex(int columnIndex) {
			// Every column uses color index 0.
			return 0;
		}
	}
	#endregion
	#region DayViewGroupByResourceCellsLayoutCalculator
	public class DayViewGroupByResourceCellsLayoutCalculator : DayViewGroupCellsLayoutCalculator {
		public DayViewGroupByResourceCellsLayoutCalculator(GraphicsCache cache, SchedulerViewInfoBase viewInfo, ViewPainterBase painter)
			: base(cache, viewInfo, painter) {
		}
		protected internal override bool ShouldPaintAllDayAreaWithResourceColor { get { return true; } }
		protected internal override SchedulerHeaderCollection AnchorHeaders { get { return ViewInfo.PreliminaryLayoutResult.DateHeaders; } }
		protected internal override int GetResourceColorIndexFromColumnIndex(int columnIndex) {
			// Integer division groups columns by resource: with 2 visible intervals, columns 0 and
			// 1 give 0, and columns 2 and 3 give 1.
			return columnIndex / ViewInfo.VisibleIntervals.Count;
		}
	}
	#endregion
}
