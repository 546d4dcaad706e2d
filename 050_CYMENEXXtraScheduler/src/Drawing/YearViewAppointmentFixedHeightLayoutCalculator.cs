/*
 * Year view layout calculator for fixed-height appointments; it adds no behavior and passes all
 * four dependencies unchanged to the horizontal fixed-height base calculator.
 */
namespace CYMENEX.XtraScheduler.Drawing {
	using CYMENEX.XtraScheduler;
	using CYMENEX.Utils.Drawing;

	public class YearViewAppointmentFixedHeightLayoutCalculator : HorizontalAppointmentFixedHeightLayoutCalculator {
		public YearViewAppointmentFixedHeightLayoutCalculator(ISupportAppointments viewInfo, AppointmentContentLayoutCalculator contentCalculator, GraphicsCache cache, AppointmentPainter painter)
			: base(viewInfo, contentCalculator, cache, painter) {
		}
	}
}
