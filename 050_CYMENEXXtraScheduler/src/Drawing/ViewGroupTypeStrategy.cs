/*
 * Supplies the month view's layout calculators for each grouping mode: by date, none and by
 * resource. Each strategy creates a headers calculator, a cells calculator and a visually
 * continuous cells calculator, and picks the class from what the view can do. Headers and cells
 * are chosen by the same checks, so the two calculators always belong to the same variant. The
 * continuous cells calculator is chosen only by the month view info's CompressWeekend flag. Only
 * the by-date strategy overrides the navigation buttons calculator.
 */
using System.ComponentModel;
using CYMENEX.Utils.Drawing;

namespace CYMENEX.XtraScheduler.Drawing {
	#region MonthViewGroupByDateStrategy
	/// <summary>
	/// EditorBrowsableState.Never hides the type from IntelliSense, but it stays public.
	/// </summary>
	[EditorBrowsable(EditorBrowsableState.Never)]
	public class MonthViewGroupByDateStrategy : ViewGroupTypeStrategy {
		#region Public methods
		public override SchedulerViewHeadersLayoutCalculator CreateHeadersLayoutCalculator(GraphicsCache cache, SchedulerViewInfoBase viewInfo, SchedulerHeaderPainter painter) {
			// The category-aware header calculator is used whenever the view can group by
			// category; otherwise the plain by-date one is used.
			if (viewInfo.View.CanGroupByCategory())
				return new MonthViewGroupByDateCategoryHeadersLayoutCalculator(cache, viewInfo, painter);
			else
				return new MonthViewGroupByDateHeadersLayoutCalculator(cache, viewInfo, painter);
		}
		public override SchedulerViewCellsLayoutCalculator CreateCellsLayoutCalculator(GraphicsCache cache, SchedulerViewInfoBase viewInfo, ViewPainterBase painter) {
			// The same CanGroupByCategory check as the headers keeps the cell layout consistent
			// with the header layout.
			if (viewInfo.View.CanGroupByCategory())
				return new MonthViewGroupByDateCategoryCellsLayoutCalculator(cache, viewInfo, painter);
			else
				return new MonthViewGroupByDateCellsLayoutCalculator(cache, viewInfo, painter);
		}
		public override VisuallyContinuousCellsInfosCalculator CreateVisuallyContinuousCellsInfosCalculator(SchedulerViewInfoBase viewInfo, bool alternate) {
			// The cast throws if viewInfo is not a MonthViewInfo. Unlike the appointment
			// calculators in MonthViewInfo, this choice does not also check ShowWeekend.
			if (((MonthViewInfo)viewInfo).CompressWeekend)
				return new MonthViewGroupByDateCompressWeekendVisuallyContinuousCellsInfosCalculator();
			else
				return new MonthViewGroupByDateVisuallyContinuousCellsInfosCalculator();
		}
		public override NavigationButtonsLayoutCalculator CreateNavigationButtonsLayoutCalculator(PrevNextAppointmentIntervalPairCollection data, GraphicsCache cache, SchedulerViewInfoBase viewInfo, NavigationButtonPainter painter) {
			// Passes true as the final constructor argument; the other two strategies use the
			// inherited calculator.
			return new NavigationButtonsLayoutCalculator(data, cache, viewInfo, painter, true);
		}
		#endregion
	}
	#endregion
	#region MonthViewGroupByNoneStrategy
	[EditorBrowsable(EditorBrowsableState.Never)]
	public class MonthViewGroupByNoneStrategy : ViewGroupTypeStrategy {
		#region Public methods
		public override SchedulerViewHeadersLayoutCalculator CreateHeadersLayoutCalculator(GraphicsCache cache, SchedulerViewInfoBase viewInfo, SchedulerHeaderPainter painter) {
			// No capability checks apply here: every call returns the group-by-none calculators.
			return new MonthViewGroupByNoneHeadersLayoutCalculator(cache, viewInfo, painter);
		}
		public override SchedulerViewCellsLayoutCalculator CreateCellsLayoutCalculator(GraphicsCache cache, SchedulerViewInfoBase viewInfo, ViewPainterBase painter) {
			return new MonthViewGroupByNoneCellsLayoutCalculator(cache, viewInfo, painter);
		}
		public override VisuallyContinuousCellsInfosCalculator CreateVisuallyContinuousCellsInfosCalculator(SchedulerViewInfoBase viewInfo, bool alternate) {
			if (((MonthViewInfo)viewInfo).CompressWeekend)
				return new MonthViewGroupByNoneCompressWeekendVisuallyContinuousCellsInfosCalculator();
			else
				return new MonthViewGroupByNoneVisuallyContinuousCellsInfosCalculator();
		}
		#endregion
	}
	#endregion
	#region MonthViewGroupByResourceStrategy
	[EditorBrowsable(EditorBrowsableState.Never)]
	public class MonthViewGroupByResourceStrategy : ViewGroupTypeStrategy {
		#region Public methods
		public override SchedulerViewHeadersLayoutCalculator CreateHeadersLayoutCalculator(GraphicsCache cache, SchedulerViewInfoBase viewInfo, SchedulerHeaderPainter painter) {
			// The resource tab check comes first, so when the view can both show a resource tab
			// and group by category, the tab calculator wins. Only the tab variant also receives
			// the tab area painter taken from viewInfo.Painter.
			if (viewInfo.View.CanShowResourceTab())
				return new MonthViewGroupByResourceTabAreaLayoutCalculator(cache, viewInfo, painter, viewInfo.Painter.TabAreaPainter);
			else if (viewInfo.View.CanGroupByCategory())
				return new MonthViewGroupByResourceCategoryHeadersLayoutCalculator(cache, viewInfo, painter);
			else
				return new MonthViewGroupByResourceHeadersLayoutCalculator(cache, viewInfo, painter);
		}
		public override SchedulerViewCellsLayoutCalculator CreateCellsLayoutCalculator(GraphicsCache cache, SchedulerViewInfoBase viewInfo, ViewPainterBase painter) {
			// Follows the same precedence as the header factory (tab, then category, then plain),
			// so the cells always pair with the chosen header layout.
			if (viewInfo.View.CanShowResourceTab())
				return new MonthViewGroupByResourceTabAreaCellsLayoutCalculator(cache, viewInfo, painter);
			else if (viewInfo.View.CanGroupByCategory())
				return new MonthViewGroupByResourceCategoryHeadersCellsLayoutCalculator(cache, viewInfo, painter);
			else
				return new MonthViewGroupByResourceCellsLayoutCalculator(cache, viewInfo, painter);
		}
		public override VisuallyContinuousCellsInfosCalculator CreateVisuallyContinuousCellsInfosCalculator(SchedulerViewInfoBase viewInfo, bool alternate) {
			// The same CompressWeekend branch as the other strategies, using the by-resource
			// calculator pair.
			if (((MonthViewInfo)viewInfo).CompressWeekend)
				return new MonthViewGroupByResourceCompressWeekendVisuallyContinuousCellsInfosCalculator();
			else
				return new MonthViewGroupByResourceVisuallyContinuousCellsInfosCalculator();
		}
		#endregion
	}
	#endregion
}
