/*
 * Timeline auto-height layout strategy adapted to the Gantt view. Its factory overrides replace
 * the content, auto-height and fixed-height calculators with Gantt versions. Each one is built
 * from the Gantt view info, and the content calculator uses that view info's appointment painter.
 */
namespace CYMENEX.XtraScheduler.Drawing {
	using CYMENEX.Utils.Drawing;

	#region GanttViewAppointmentsLayoutAutoHeightStrategy
	public class GanttViewAppointmentsLayoutAutoHeightStrategy : TimelineViewAppointmentsLayoutAutoHeightStrategy {
		public GanttViewAppointmentsLayoutAutoHeightStrategy(GanttView view)
			: base(view) {
		}
		/// <summary>
		/// Hides the base property with a cast, so a non-Gantt view info fails here at first use.
		/// </summary>
		public new GanttViewInfo ViewInfo { get { return (GanttViewInfo)base.ViewInfo; } }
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
	#endregion
}
