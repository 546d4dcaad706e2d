/*
 * Supplies the year-view cell and header layout calculators for the no-grouping case. Every other
 * choice, such as navigation button layout, is inherited from MonthViewGroupByNoneStrategy.
 */
using CYMENEX.Utils;
using CYMENEX.Utils.Drawing;
using CYMENEX.XtraScheduler.Drawing;
namespace CYMENEX.XtraScheduler.Internal {
	#region YearViewGroupByNoneStrategy
	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	public class YearViewGroupByNoneStrategy : MonthViewGroupByNoneStrategy {
		public override SchedulerViewCellsLayoutCalculator CreateCellsLayoutCalculator(GraphicsCache cache, SchedulerViewInfoBase viewInfo, ViewPainterBase painter) {
			// Each call builds a new calculator bound to the given cache, view info and painter.
			return new YearViewGroupByNoneCellsLayoutCalculator(cache, viewInfo, painter);
		}
		public override SchedulerViewHeadersLayoutCalculator CreateHeadersLayoutCalculator(GraphicsCache cache, SchedulerViewInfoBase viewInfo, SchedulerHeaderPainter painter) {
			return new YearViewGroupByNoneHeadersLayoutCalculator(cache, viewInfo, painter);
		}
	}
	#endregion
}
