/*
 * Base for commands that move from the appointment being edited to a neighbouring one. ExecuteCore
 * acts only while a modal form is open. It calls the subclass's SelectNewAppointment, and if
 * anything is then selected it sets ShowAnotherEditAppointmentForm on the control. The command is
 * shown and enabled only when the active view holds at least one appointment view.
 */
using CYMENEX.XtraScheduler.Localization;
using CYMENEX.XtraScheduler.Services;
namespace CYMENEX.XtraScheduler.Commands {
	public abstract class OpenPrevNextAppointmentCommand : SchedulerMenuItemWinSimpleCommand {
		protected abstract void SelectNewAppointment();
		protected OpenPrevNextAppointmentCommand(ISchedulerCommandTarget control)
			: base(control) {
		}
		public override SchedulerMenuItemId MenuId { get { return SchedulerMenuItemId.None; } }
		public override SchedulerStringId MenuCaptionStringId { get { return SchedulerStringId.Menu_OpenAppointment; } }
		public override SchedulerStringId DescriptionStringId { get { return SchedulerStringId.Description_OpenAppointment; } }
		protected override void UpdateUIStateCore(CYMENEX.Utils.Commands.ICommandUIState state) {
			bool hasAppointmentViews = SchedulerControl.ActiveView.ViewInfo.CellContainers.TotalAppointmentViewInfoCount > 0;
			state.Enabled = hasAppointmentViews;
			state.Visible = hasAppointmentViews;
		}
		protected internal override void ExecuteCore() {
			if (!SchedulerControl.GetService<ISchedulerStateService>().IsModalFormOpened)
				return;
			SelectNewAppointment();
			if (Control.SelectedAppointments.Count > 0)
				SchedulerControl.ShowAnotherEditAppointmentForm = true;
		}
	}
}
