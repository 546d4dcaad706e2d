/*
 * Supplies timeline-specific objects to the shared view factory: appointment layout strategies,
 * strategies for grouping by date, none or resource, and a selection bar layout calculator
 * obtained from the chosen grouping strategy.
 */
namespace CYMENEX.XtraScheduler.Drawing {
	using CYMENEX.Utils.Drawing;
	using CYMENEX.XtraScheduler;
	using CYMENEX.XtraScheduler.Services;
	using CYMENEX.Utils.Serializing;
	#region TimelineViewFactoryHelper
	public class TimelineViewFactoryHelper : ViewFactoryHelper {
		public virtual TimelineViewAppointmentsLayoutAutoHeightStrategy CreateAppointmentsLayoutAutoHeightStrategy(SchedulerViewBase view) {
			return new TimelineViewAppointmentsLayoutAutoHeightStrategy(view);
		}
		public virtual TimelineViewAppointmentsLayoutFixedHeightStrategy CreateAppointmentsLayoutFixedHeightStrategy(SchedulerViewBase view) {
			return new TimelineViewAppointmentsLayoutFixedHeightStrategy(view);
		}
		/// <summary>
		/// The base hook always yields the fixed-height layout, so the auto-height strategy is
		/// reached only through its own factory method.
		/// </summary>
		public override AppointmentsBaseLayoutStrategy CreateAppointmentsLayoutStrategy(SchedulerViewBase view) {
			return new TimelineViewAppointmentsLayoutFixedHeightStrategy(view);
		}
		public override ViewGroupTypeStrategy CreateGroupByDateStrategy() {
			return new TimelineViewGroupByDateStrategy();
		}
		public override ViewGroupTypeStrategy CreateGroupByNoneStrategy() {
			return new TimelineViewGroupByNoneStrategy();
		}
		public override ViewGroupTypeStrategy CreateGroupByResourceStrategy() {
			return new TimelineViewGroupByResourceStrategy();
		}
		public virtual SelectionBarLayoutCalculator CreateSelectionBarLayoutCalculator(SchedulerViewInfoBase viewInfo, GraphicsCache cache, ViewPainterBase painter, SchedulerHeaderCollection anchorHeaders) {
			// The selected grouping strategy is cast to TimelineViewGroupTypeStrategy, and an
			// InvalidCastException is thrown if it is any other type; that strategy then builds
			// the calculator.
			return ((TimelineViewGroupTypeStrategy)SelectStrategy(viewInfo.View)).CreateSelectionBarLayoutCalculator(cache, viewInfo, painter, anchorHeaders);
		}
	}
	#endregion
}
