/*
 * Variant of the open previous/next command whose step selects the previous appointment through
 * the scheduler control before the base acts.
 */
namespace CYMENEX.XtraScheduler.Commands {
	public class OpenPrevAppointmentCommand : OpenPrevNextAppointmentCommand {
		public OpenPrevAppointmentCommand(ISchedulerCommandTarget control)
			: base(control) {
		}
		public override SchedulerCommandId Id { get { return SchedulerCommandId.OpenPrevAppointment; } }
		protected override void SelectNewAppointment() {
			SchedulerControl.SelectPrevAppointment();
		}
	}
}
