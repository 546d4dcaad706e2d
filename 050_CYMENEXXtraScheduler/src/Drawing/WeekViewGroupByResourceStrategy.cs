/*
 * Builds the layout calculators for a week view grouped by resource. Cells and headers follow the
 * same precedence: resource tabs first, then category headers, then the plain resource layout. A
 * view that can show resource tabs therefore gets tab layouts even when it could also group by
 * category. Only the tab-area headers calculator also receives a tab area painter, which is taken
 * from the view info's painter.
 */
using CYMENEX.XtraScheduler.Native;
using CYMENEX.Utils.Drawing;

#region #WeekViewGroupByResourceStrategy
namespace CYMENEX.XtraScheduler.Drawing {
	#region WeekViewGroupByResourceStrategy
	public class WeekViewGroupByResourceStrategy : ViewGroupTypeStrategy {
		public override SchedulerViewCellsLayoutCalculator CreateCellsLayoutCalculator(GraphicsCache cache, SchedulerViewInfoBase viewInfo, ViewPainterBase painter) {
			if (viewInfo.View.CanShowResourceTab())
				return new WeekViewGroupByResourceTabAreaCellsLayoutCalculator(cache, viewInfo, painter);
			if (viewInfo.View.CanGroupByCategory())
				return new WeekViewGroupByResourceCategoryHeadersCellsLayoutCalculator(cache, viewInfo, painter);
			return new WeekViewGroupByResourceCellsLayoutCalculator(cache, viewInfo, painter);
		}
        public override SchedulerViewHeadersLayoutCalculator CreateHeadersLayoutCalculator(GraphicsCache cache, SchedulerViewInfoBase viewInfo, SchedulerHeaderPainter painter) {
			// Keep this check order in step with CreateCellsLayoutCalculator so that cells and
			// headers are laid out by the same family of calculators.
			if (viewInfo.View.CanShowResourceTab())
				return new WeekViewGroupByResourceTabAreasLayoutCalculator(cache, viewInfo, painter, viewInfo.Painter.TabAreaPainter);
			if (viewInfo.View.CanGroupByCategory())
				return new WeekViewGroupByResourceCategoryHeadersLayoutCalculator(cache, viewInfo, painter);
			return new WeekViewGroupByResourceHeadersLayoutCalculator(cache, viewInfo, painter);
		}
		public override VisuallyContinuousCellsInfosCalculator CreateVisuallyContinuousCellsInfosCalculator(SchedulerViewInfoBase viewInfo, bool alternate) {
			// The viewInfo and alternate arguments are not used here.
			return new WeekViewGroupByResourceVisuallyContinuousCellsInfosCalculator();
		}
	}
	#endregion
}
#endregion #WeekViewGroupByResourceStrategy
