/*
 * Variant of the open previous/next command whose step selects the next appointment through the
 * scheduler control. The shared base decides when that step runs.
 */
using CYMENEX.XtraScheduler.Localization;
namespace CYMENEX.XtraScheduler.Commands {
	public class OpenNextAppointmentCommand : OpenPrevNextAppointmentCommand {
		public OpenNextAppointmentCommand(ISchedulerCommandTarget control)
			: base(control) {
		}
		public override SchedulerCommandId Id { get { return SchedulerCommandId.OpenNextAppointment; } }
		protected override void SelectNewAppointment() {
			SchedulerControl.SelectNextAppointment();
		}
	}
}
