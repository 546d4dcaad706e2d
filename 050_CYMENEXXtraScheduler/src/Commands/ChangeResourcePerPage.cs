/*
 * Hides the decrement and increment resource-per-page commands whenever the active view scrolls
 * resources per pixel; otherwise the visibility set by the base logic is overwritten with true.
 */
using CYMENEX.Utils;
using CYMENEX.Utils.Commands;
using CYMENEX.XtraScheduler.Localization;
using CYMENEX.XtraScheduler.Native;
using CYMENEX.XtraScheduler.Services;
namespace CYMENEX.XtraScheduler.Commands {
	public class DecrementResourcePerPageCountWinCommand : DecrementResourcePerPageCountCommand {
		 public DecrementResourcePerPageCountWinCommand(ISchedulerCommandTarget target) : base(target) {
		}

		public override void UpdateUIState(ICommandUIState state) {
			base.UpdateUIState(state);
			// The null-conditional chain leaves the base-set visibility untouched if the control,
			// owner or active view is missing, or if the owner is not a SchedulerControl.
			var view = (Control?.Owner as SchedulerControl)?.ActiveView;
			if(view != null)
				state.Visible = !view.IsPerPixelScroll();
		}
	}

	public class IncrementResourcePerPageCountWinCommand: IncrementResourcePerPageCountCommand {
		public IncrementResourcePerPageCountWinCommand(ISchedulerCommandTarget target) : base(target) {
		}


		/// <summary>
		/// Visibility is adjusted here after the base core update, whereas the decrement command
		/// does it in UpdateUIState.
		/// </summary>
		protected override void UpdateUIStateCore(ICommandUIState state) {
			base.UpdateUIStateCore(state);
			var view = (Control?.Owner as SchedulerControl)?.ActiveView;
			if(view != null)
				state.Visible = !view.IsPerPixelScroll();
		}
	}
}
