/*
 * Base for commands that change an appointment's image-valued property. Execution is wrapped so
 * that the active view's owner, when it supports async mode, is forced into synchronous mode for
 * the change and reset afterwards.
 */
using CYMENEX.XtraScheduler.Internal;
namespace CYMENEX.XtraScheduler.Commands {
	public abstract class ChangeAppointmentPropertyImageCommand : ChangeAppointmentPropertyImageCommandCore<System.Drawing.Image> {
		protected ChangeAppointmentPropertyImageCommand(ISchedulerCommandTarget target, object newValue)
			: base(target, newValue) {
		}
		#region AsyncMode switching
		protected internal override void ExecuteCore() {
			ForceSyncMode();
			base.ExecuteCore();
			ResetForceSyncMode();
		}
		protected void ForceSyncMode() {
			IViewAsyncSupport viewAsyncSupport = Control.ActiveView.Owner as IViewAsyncSupport;
			// Owners that do not implement IViewAsyncSupport are left untouched.
			if (viewAsyncSupport != null)
				viewAsyncSupport.ForceSyncMode(SchedulerAsyncMode.Sync);
		}
		protected void ResetForceSyncMode() {
			IViewAsyncSupport viewAsyncSupport = Control.ActiveView.Owner as IViewAsyncSupport;
			if (viewAsyncSupport != null)
				viewAsyncSupport.ResetForceSyncMode();
		}
		#endregion
	}
}
