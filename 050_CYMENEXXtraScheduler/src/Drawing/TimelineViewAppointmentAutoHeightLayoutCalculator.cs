/*
 * Auto-height timeline layout calculator whose time scale is the view's base time scale; View
 * casts ViewInfo to TimelineViewInfo, the type the constructor takes.
 */
namespace CYMENEX.XtraScheduler.Drawing {
	public class TimelineViewAppointmentAutoHeightLayoutCalculator : TimelineViewAppointmentAutoHeightLayoutCalculatorBase {
		public TimelineViewAppointmentAutoHeightLayoutCalculator(TimelineViewInfo viewInfo, AppointmentContentLayoutCalculator contentCalculator, CYMENEX.Utils.Drawing.GraphicsCache cache, AppointmentPainter painter)
			: base(viewInfo, contentCalculator, cache, painter) {
		}
		TimelineView View { get { return ((TimelineViewInfo)ViewInfo).View; } }
		protected internal override TimeScale CreateScale() {
			return View.GetBaseTimeScale();
		}
	}
}
