/*
 * Passes the right-to-left flag to the base painter and overrides appointment drawing with an
 * empty body, so nothing is drawn here.
 */
using CYMENEX.Utils.Drawing;
using CYMENEX.XtraScheduler.States;
using CYMENEX.XtraScheduler.Drawing;

namespace CYMENEX.XtraScheduler.Drawing {
	public class AgendaAppointmentPainter : AppointmentPainter {
		public AgendaAppointmentPainter(bool isRightToLeft) : base(isRightToLeft) {
		}
		protected internal override void DrawAppointments(GraphicsCache cache, SchedulerViewInfoBase viewInfo, ProcessAppointmentType selection) {
		}
	}
}
