/*
 * Fixed-height twin of the Gantt auto-height strategy. It derives from the timeline fixed-height
 * strategy but creates the same Gantt content, auto-height and fixed-height calculators from the
 * Gantt view info.
 */
namespace CYMENEX.XtraScheduler.Drawing {
	using CYMENEX.Utils.Drawing;

	public class GanttViewAppointmentsLayoutFixedHeightStrategy : TimelineViewAppointmentsLayoutFixedHeightStrategy {
		/// <summary>
		/// The view is not typed as GanttView here, so a wrong view shows up only when ViewInfo
		/// casts.
		/// </summary>
		public GanttViewAppointmentsLayoutFixedHeightStrategy(SchedulerViewBase view)
			: base(view) {
		}
		public new GanttViewInfo ViewInfo { get { return (GanttViewInfo)base.ViewInfo; } }
		/// <summary>
		/// The content calculator draws with the appointment painter of the Gantt view info's
		/// painter.
		/// </summary>
		protected internal override AppointmentContentLayoutCalculator CreateAppointmentContentLayoutCalculator() {
			return new GanttViewAppointmentContentLayoutCalculator(ViewInfo, ViewInfo.Painter.AppointmentPainter);
		}
		protected internal override HorizontalAppointmentLayoutCalculator CreateAppointmentAutoHeightLayoutCalculator(GraphicsCache cache, AppointmentContentLayoutCalculator contentCalculator, AppointmentPainter painter) {
			return new GanttViewAppointmentAutoHeightLayoutCalculator(ViewInfo, contentCalculator, cache, painter);
		}
		protected internal override HorizontalAppointmentLayoutCalculator CreateAppointmentFixedHeightLayoutCalculator(GraphicsCache cache, AppointmentContentLayoutCalculator contentCalculator, AppointmentPainter painter) {
			return new GanttViewAppointmentFixedHeightLayoutCalculator(ViewInfo, contentCalculator, cache, painter);
		}
	}
}
