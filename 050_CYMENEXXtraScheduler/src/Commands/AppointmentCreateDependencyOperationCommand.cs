/*
 * Menu command that starts an interactive dependency-creation operation from the selected
 * appointment. The UI state enables it only when exactly one normal appointment with a non-null Id
 * is selected and a data storage exists. CreateOperation then builds the operation from that
 * single selected appointment.
 */
using System;
using CYMENEX.XtraScheduler.Localization;
using CYMENEX.XtraScheduler.Native;
namespace CYMENEX.XtraScheduler.Commands {
	public class AppointmentCreateDependencyOperationCommand : OperationCommand {
		public AppointmentCreateDependencyOperationCommand(SchedulerControl control)
			: base(control) {
		}
		public override SchedulerStringId DescriptionStringId { get { return SchedulerStringId.WinButton_AppointmentCreateDependencyDescription; } }
		public override SchedulerStringId MenuCaptionStringId { get { return SchedulerStringId.WinButton_AppointmentCreateDependency; } }
		public override SchedulerMenuItemId MenuId { get { return SchedulerMenuItemId.AppointmentCreateDependency; } }
		protected override void UpdateUIStateCore(CYMENEX.Utils.Commands.ICommandUIState state) {
			state.Checked = false;
			state.Visible = true;
			// The Count check comes first, so IsCommandEnabled, which reads element 0, is never
			// reached with an empty selection.
			state.Enabled = (SchedulerControl.SelectedAppointments.Count != 0) && IsCommandEnabled();
		}
		protected internal override CYMENEX.XtraScheduler.Operations.IOperation CreateOperation() {
			return new AppointmentDependencyCreatingOperation(SchedulerControl, SchedulerControl.SelectedAppointments[0]);
		}
		bool IsCommandEnabled() {
			AppointmentBaseCollection selectedAppointments = SchedulerControl.SelectedAppointments;
			bool enable = selectedAppointments.Count == 1;
			enable &= selectedAppointments[0].Type == AppointmentType.Normal;
			enable &= selectedAppointments[0].Id != null;
			return enable && SchedulerControl.DataStorage != null;
		}
	}
}
