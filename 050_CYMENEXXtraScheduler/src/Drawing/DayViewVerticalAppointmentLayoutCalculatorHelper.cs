/*
 * Day-view vertical appointment layout helper that adds nothing to its base and only passes the
 * painter and column padding through.
 */
namespace CYMENEX.XtraScheduler.Drawing {
	#region DayViewVerticalAppointmentLayoutCalculatorHelper
	public class DayViewVerticalAppointmentLayoutCalculatorHelper : VerticalAppointmentLayoutCalculatorHelper {
		public DayViewVerticalAppointmentLayoutCalculatorHelper(AppointmentPainter painter, SchedulerColumnPadding columnPadding)
			: base(painter, columnPadding) {
		}
	}
	#endregion
}
