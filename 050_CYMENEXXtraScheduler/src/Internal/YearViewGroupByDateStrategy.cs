/*
 * Chooses the layout calculators the year view uses when grouping by date. Cells and headers each
 * get a category-aware calculator when the view reports CanGroupByCategory, and a plain
 * group-by-date calculator otherwise. Navigation buttons always use the standard calculator with
 * true as its last argument.
 */
using CYMENEX.Utils;
using CYMENEX.Utils.Drawing;
using CYMENEX.XtraScheduler.Drawing;
namespace CYMENEX.XtraScheduler.Internal {
	#region YearViewGroupByDateStrategy
	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	public class YearViewGroupByDateStrategy : ViewGroupTypeStrategy {
		public override SchedulerViewCellsLayoutCalculator CreateCellsLayoutCalculator(GraphicsCache cache, SchedulerViewInfoBase viewInfo, ViewPainterBase painter) {
			// The view is asked on every call, so a change to category grouping is picked up at
			// the next layout pass.
			if (viewInfo.View.CanGroupByCategory())
				return new YearViewGroupByDateResourceCategoryCellsLayoutCalculator(cache, viewInfo, painter);
			return new YearViewGroupByDateCellsLayoutCalculator(cache, viewInfo, painter);
		}
		public override SchedulerViewHeadersLayoutCalculator CreateHeadersLayoutCalculator(GraphicsCache cache, SchedulerViewInfoBase viewInfo, SchedulerHeaderPainter painter) {
			if (viewInfo.View.CanGroupByCategory())
				return new YearViewGroupByDateCategoryHeadersLayoutCalculator(cache, viewInfo, painter);
			return new YearViewGroupByDateHeadersLayoutCalculator(cache, viewInfo, painter);
		}
		public override NavigationButtonsLayoutCalculator CreateNavigationButtonsLayoutCalculator(PrevNextAppointmentIntervalPairCollection data, GraphicsCache cache, SchedulerViewInfoBase viewInfo, NavigationButtonPainter painter) {
			// The data, cache, view info and painter are forwarded unchanged, with true added as
			// the last argument.
			return new NavigationButtonsLayoutCalculator(data, cache, viewInfo, painter, true);
		}
	}
	#endregion
}
