/*
 * Builds the layout calculators a week view uses when grouped by date. Cells and headers each get
 * a category-aware calculator when the view can group by category, and a plain date calculator
 * otherwise. Navigation buttons get the shared calculator built with a true flag, and the visually
 * continuous cells calculator is always the same type.
 */
using CYMENEX.XtraScheduler.Native;
using CYMENEX.Utils.Drawing;

#region #WeekViewGroupByDateStrategy
namespace CYMENEX.XtraScheduler.Drawing {
	#region WeekViewGroupByDateStrategy
	public class WeekViewGroupByDateStrategy : ViewGroupTypeStrategy {
		public override SchedulerViewCellsLayoutCalculator CreateCellsLayoutCalculator(GraphicsCache cache, SchedulerViewInfoBase viewInfo, ViewPainterBase painter) {
			// CanGroupByCategory is asked again in CreateHeadersLayoutCalculator, so cells and
			// headers match only if its answer does not change between the two calls.
			if (viewInfo.View.CanGroupByCategory())
				return new WeekViewGroupByDateResourceCategoryCellsLayoutCalculator(cache, viewInfo, painter);
			else
				return new WeekViewGroupByDateCellsLayoutCalculator(cache, viewInfo, painter);
		}
		public override SchedulerViewHeadersLayoutCalculator CreateHeadersLayoutCalculator(GraphicsCache cache, SchedulerViewInfoBase viewInfo, SchedulerHeaderPainter painter) {
			if (viewInfo.View.CanGroupByCategory())
				return new WeekViewGroupByDateCategoryHeadersLayoutCalculator(cache, viewInfo, painter);
			else
				return new WeekViewGroupByDateHeadersLayoutCalculator(cache, viewInfo, painter);
		}
		public override NavigationButtonsLayoutCalculator CreateNavigationButtonsLayoutCalculator(PrevNextAppointmentIntervalPairCollection data,
			GraphicsCache cache, SchedulerViewInfoBase viewInfo, NavigationButtonPainter painter) {
			return new NavigationButtonsLayoutCalculator(data, cache, viewInfo, painter, true);
		}
		public override VisuallyContinuousCellsInfosCalculator CreateVisuallyContinuousCellsInfosCalculator(SchedulerViewInfoBase viewInfo, bool alternate) {
			// The viewInfo and alternate arguments are not used here.
			return new WeekViewGroupByDateVisuallyContinuousCellsInfosCalculator();
		}
	}
	#endregion
}
#endregion #WeekViewGroupByDateStrategy
