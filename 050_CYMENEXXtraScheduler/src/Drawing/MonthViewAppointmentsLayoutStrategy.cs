/*
 * Sets up month view appointment layout: builds the cells calculator and a month view content
 * calculator, then picks the auto-height or fixed-height appointment layout calculator from the
 * AppointmentAutoHeight display option.
 */
using CYMENEX.Utils.Drawing;
using CYMENEX.XtraScheduler.Drawing;

namespace CYMENEX.XtraScheduler.Drawing {
	#region MonthViewAppointmentsLayoutStrategy
	public class MonthViewAppointmentsLayoutStrategy : AppointmentsLayoutStrategyFixedHeightCells {
		public MonthViewAppointmentsLayoutStrategy(SchedulerViewBase view)
			: base(view) {
		}
		protected internal override VisuallyContinuousCellsInfosCalculator CreateCellsInfosCalculator() {
			return View.FactoryHelper.CreateVisuallyContinuousCellsInfosCalculator(ViewInfo, false);
		}
		protected internal virtual AppointmentContentLayoutCalculator CreateAppointmentContentLayoutCalculator() {
			return new MonthViewAppointmentContentLayoutCalculator(ViewInfo, ViewInfo.Painter.AppointmentPainter);
		}
		protected internal override AppointmentBaseLayoutCalculator CreateAppointmentLayoutCalculator(GraphicsCache cache) {
			AppointmentContentLayoutCalculator appointmentContentCalculator = CreateAppointmentContentLayoutCalculator();
			AppointmentPainter appointmentPainter = ViewInfo.Painter.AppointmentPainter;
			// The cast through object requires the view to be a WeekView at run time; otherwise it
			// throws InvalidCastException.
			WeekView weekView = (WeekView)(object)View;
			// Weekend compression applies only when weekends are also shown, so CompressWeekend
			// true with ShowWeekend false gives false.
			bool compressWeekend = weekView.ViewInfo.CompressWeekend && weekView.ViewInfo.ShowWeekend;
			if (View.AppointmentDisplayOptions.AppointmentAutoHeight)
				return new MonthViewAppointmentAutoHeightLayoutCalculator(ViewInfo, appointmentContentCalculator, cache, appointmentPainter, compressWeekend);
			else
				return new MonthViewAppointmentFixedHeightLayoutCalculator(ViewInfo, appointmentContentCalculator, cache, appointmentPainter, compressWeekend);
		}
	}
	#endregion
}
