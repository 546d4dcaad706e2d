/*
 * Fixed-height timeline layout calculator whose time scale comes from the view's base time scale;
 * View casts ViewInfo to TimelineViewInfo, the type its constructor receives.
 */
namespace CYMENEX.XtraScheduler.Drawing {
	using CYMENEX.XtraScheduler.Drawing.Internal;

	public class TimelineViewAppointmentFixedHeightLayoutCalculator : TimelineViewAppointmentFixedHeightLayoutCalculatorBase {
		public TimelineViewAppointmentFixedHeightLayoutCalculator(TimelineViewInfo viewInfo, AppointmentContentLayoutCalculator contentCalculator, CYMENEX.Utils.Drawing.GraphicsCache cache, AppointmentPainter painter)
			: base(viewInfo, contentCalculator, cache, painter) {
		}
		protected internal TimelineView View { get { return ((TimelineViewInfo)ViewInfo).View; } }
		protected internal override TimeScale CreateScale() {
			return View.GetBaseTimeScale();
		}
	}
}
