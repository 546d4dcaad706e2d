/*
 * Appointment resize state for the WinForms control that forces the active view into synchronous
 * Update mode while resizing and resets it afterwards, on top of the base preparation steps.
 */
using System.Windows.Forms;
using CYMENEX.XtraScheduler.Native;
using CYMENEX.XtraScheduler.Internal;
using CYMENEX.XtraScheduler.Localization;
using CYMENEX.XtraScheduler.Drawing;
using CYMENEX.XtraScheduler.Keyboard;
using CYMENEX.XtraScheduler.Services.Implementation;
using CYMENEX.XtraScheduler.Services;
using CYMENEX.Utils;
namespace CYMENEX.XtraScheduler.Native {
	#region WinAppointmentResizeMouseHandlerState
	public class WinAppointmentResizeMouseHandlerState : AppointmentResizeMouseHandlerState {
		public WinAppointmentResizeMouseHandlerState(SchedulerMouseHandler mouseHandler, Appointment appointment, AppointmentResizingEdge appointmentResizingEdge)
			: base(mouseHandler, appointment, appointmentResizingEdge) {
		}
		/// <summary>
		/// Casts the control's owner to the WinForms SchedulerControl to reach its active view.
		/// </summary>
		SchedulerControl PlatformControl {
			get { return (SchedulerControl)Control.Owner; }
		}
		/// <summary>
		/// A missing active view is skipped; otherwise the view stays in Update sync mode until
		/// PrepareControlAfterResize.
		/// </summary>
		protected override void PrepareControlForResize() {
			base.PrepareControlForResize();
			var platformControl = PlatformControl;
			var syncModeViewTarget = platformControl.ActiveView;
			if (syncModeViewTarget == null)
				return;
			syncModeViewTarget.ForceSyncMode(SchedulerAsyncMode.Update);
		}
		/// <summary>
		/// Resets the sync mode forced in PrepareControlForResize, again only when an active view
		/// exists.
		/// </summary>
		protected override void PrepareControlAfterResize() {
			base.PrepareControlAfterResize();
			var platformControl = PlatformControl;
			var syncModeViewTarget = platformControl.ActiveView;
			if (syncModeViewTarget == null)
				return;
			syncModeViewTarget.ResetForceSyncMode();
		}
	}
	#endregion
}
