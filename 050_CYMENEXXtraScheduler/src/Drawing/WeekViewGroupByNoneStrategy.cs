/*
 * Builds the layout calculators for an ungrouped week view: each factory method returns a new
 * instance of one fixed type, with no checks on the view. The navigation buttons calculator is not
 * overridden here, so it comes from ViewGroupTypeStrategy.
 */
using CYMENEX.XtraScheduler.Native;
using CYMENEX.Utils.Drawing;

#region #WeekViewGroupByNoneStrategy
namespace CYMENEX.XtraScheduler.Drawing {
	#region WeekViewGroupByNoneStrategy
	public class WeekViewGroupByNoneStrategy : ViewGroupTypeStrategy {
		public override SchedulerViewCellsLayoutCalculator CreateCellsLayoutCalculator(GraphicsCache cache, SchedulerViewInfoBase viewInfo, ViewPainterBase painter) {
			return new WeekViewGroupByNoneCellsLayoutCalculator(cache, viewInfo, painter);
		}
		public override SchedulerViewHeadersLayoutCalculator CreateHeadersLayoutCalculator(GraphicsCache cache, SchedulerViewInfoBase viewInfo, SchedulerHeaderPainter painter) {
			return new WeekViewGroupByNoneHeadersLayoutCalculator(cache, viewInfo, painter);
		}
		public override VisuallyContinuousCellsInfosCalculator CreateVisuallyContinuousCellsInfosCalculator(SchedulerViewInfoBase viewInfo, bool alternate) {
			// The viewInfo and alternate arguments are not used here.
			return new WeekViewGroupByNoneVisuallyContinuousCellsInfosCalculator();
		}
	}
	#endregion
}
#endregion #WeekViewGroupByNoneStrategy
