/*
 * Chooses year-view layout calculators when grouping by resource. The view is checked in a fixed
 * order: resource tabs first, then category grouping, then plain resource grouping. For headers in
 * the tab case, the calculator also receives the TabAreaPainter of viewInfo's painter. Navigation
 * button layout is left to ViewGroupTypeStrategy.
 */
using CYMENEX.Utils;
using CYMENEX.Utils.Drawing;
using CYMENEX.XtraScheduler.Drawing;
namespace CYMENEX.XtraScheduler.Internal {
	#region YearViewGroupByResourceStrategy
	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	public class YearViewGroupByResourceStrategy : ViewGroupTypeStrategy {		
		public override SchedulerViewCellsLayoutCalculator CreateCellsLayoutCalculator(GraphicsCache cache, SchedulerViewInfoBase viewInfo, ViewPainterBase painter) {
			if (viewInfo.View.CanShowResourceTab())
				return new YearViewGroupByResourceTabAreaCellsLayoutCalculator(cache, viewInfo, painter);
			if (viewInfo.View.CanGroupByCategory())
				return new YearViewGroupByResourceTabAreaCellsLayoutCalculator(cache, viewInfo, painter);
			return new YearViewGroupByResourceCellsLayoutCalculator(cache, viewInfo, painter);
		}
		public override SchedulerViewHeadersLayoutCalculator CreateHeadersLayoutCalculator(GraphicsCache cache, SchedulerViewInfoBase viewInfo, SchedulerHeaderPainter painter) {
			// Resource tabs take precedence when both tabs and category grouping are possible,
			// because this test runs first.
			if (viewInfo.View.CanShowResourceTab())
				return new YearViewGroupByResourceTabAreasLayoutCalculator(cache, viewInfo, painter, viewInfo.Painter.TabAreaPainter);
			if (viewInfo.View.CanGroupByCategory())
				return new YearViewGroupByResourceCategoryHeadersLayoutCalculator(cache, viewInfo, painter);
			// This is reached only when the view can neither show resource tabs nor group by
			// category.
			return new YearViewGroupByResourceHeadersLayoutCalculator(cache, viewInfo, painter);
		}
	}
	#endregion
}
