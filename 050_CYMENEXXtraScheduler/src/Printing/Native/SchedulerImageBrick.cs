/*
 * Image brick that carries the appointment view info it was created for. ViewInfo is set in the
 * constructor and has a private setter.
 */
using System.Drawing.Printing;
using CYMENEX.XtraPrinting;
using CYMENEX.Utils.Drawing;
using CYMENEX.XtraPrinting.Native;
using CYMENEX.XtraScheduler.Drawing;
namespace CYMENEX.XtraScheduler.Printing.Native {
	public class SchedulerImageBrick : ImageBrick, ISchedulerBrick {
		public SchedulerImageBrick(AppointmentViewInfo viewInfo)
			: base() {
			this.ViewInfo = viewInfo;
		}
		public AppointmentViewInfo ViewInfo { get; private set; }
	}
}
