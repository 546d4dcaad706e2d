/*
 * Closes one resource tab within a resource category. The static Execute asks the command factory
 * service for the CloseResourceTab command, fills a TabCommandUIState with the category id and
 * resource, and force-executes it. ForceExecute removes that resource through the owning
 * SchedulerControl's ResourceCategoryController inside one BeginUpdate/EndUpdate batch.
 */
using CYMENEX.Utils.Commands;
using CYMENEX.XtraScheduler.Accessibility;
using CYMENEX.XtraScheduler.Localization;
using CYMENEX.XtraScheduler.Native;
using CYMENEX.XtraScheduler.Services;
namespace CYMENEX.XtraScheduler.Commands {
	#region CloseResourceTabCommand
	public class CloseResourceTabCommand : SchedulerCommand {

		#region Static

		internal static void Execute(InnerSchedulerControl control, object resourceCategoryId, Resource resource) {
			Command command = control.GetService<ISchedulerCommandFactoryService>()?.CreateCommand(SchedulerCommandId.CloseResourceTab);
			ICommandUIState state = command?.CreateDefaultCommandUIState();
			TabCommandUIState commandUIState = state as TabCommandUIState;
			if(commandUIState != null) {
				commandUIState.ResourceCategoryId = resourceCategoryId;
				commandUIState.Resource = resource;
			}
			// Nothing runs if the factory service or the command is unavailable. A state that is
			// not a TabCommandUIState is passed on unfilled.
			command?.ForceExecute(state);
		}

		#endregion
		#region Properties
		public override SchedulerMenuItemId MenuId { get { return (SchedulerMenuItemId)(-1); } }
		public override SchedulerStringId MenuCaptionStringId { get { return (SchedulerStringId)SchedulerCommandStringId.CloseResourceTab; } }
		public override SchedulerStringId DescriptionStringId { get { return (SchedulerStringId)SchedulerCommandStringId.CloseResourceTab; } }
		#endregion		

		public CloseResourceTabCommand(ISchedulerCommandTarget target) : base(target) { }
		public override void ForceExecute(ICommandUIState state) {
			if(state == null)
				return;
			SchedulerControl schedulerControl = (SchedulerControl)Control?.Owner;
			TabCommandUIState tabCommandUIState = state as TabCommandUIState;
			// Returns silently when there is no SchedulerControl owner or when the state is not a
			// TabCommandUIState.
			if(schedulerControl == null || tabCommandUIState == null)
				return;
			schedulerControl.BeginUpdate();
			try {
				// A non-null result of RemoveResource becomes the selected resource. On a null
				// result, the category is removed instead if it is empty.
				Resource removed = schedulerControl.ResourceCategoryController.RemoveResource(tabCommandUIState.ResourceCategoryId, tabCommandUIState.Resource);
				if(removed != null) {
					schedulerControl.Selection.Resource = removed;
				}
				else
					schedulerControl.ResourceCategoryController.RemoveCategoryIfEmpty(tabCommandUIState.ResourceCategoryId);
			}
			finally {
				// Placed in finally so that accessibility is refreshed and EndUpdate always closes
				// the batch, even if the removal throws.
				schedulerControl.UpdateAccessibility(AccessibilityChangeType.View);
				schedulerControl.EndUpdate();
			}
		}
		public override ICommandUIState CreateDefaultCommandUIState() {
			return new TabCommandUIState();
		}
		/// <summary>
		/// Empty, so the UI state stays as the base class leaves it.
		/// </summary>
		protected override void UpdateUIStateCore(ICommandUIState state) { }
	}
	#endregion
}
