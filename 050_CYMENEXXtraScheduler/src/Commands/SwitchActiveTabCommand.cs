/*
 * Makes a given resource the active tab of its category. Execute gets the SwitchActiveTab command
 * from the factory service, stores the category id and resource in a TabCommandUIState, and
 * force-executes it when a command was created. ForceExecute sets the active resource through the
 * ResourceCategoryController, selects the same resource, and then refreshes accessibility and ends
 * the update batch in finally.
 */
using CYMENEX.XtraScheduler.Drawing;
using CYMENEX.XtraScheduler.Drawing.Internal;
using CYMENEX.XtraScheduler.Internal;
using CYMENEX.XtraScheduler.Localization;
using CYMENEX.XtraScheduler.Native;
using CYMENEX.XtraScheduler.Services;
using CYMENEX.Utils.Commands;
using CYMENEX.Data.Filtering;
using CYMENEX.Data;
namespace CYMENEX.XtraScheduler.Commands {
	public class SwitchActiveTabCommand : SchedulerCommand {
		internal static void Execute(InnerSchedulerControl control, object resourceCategoryId, Resource resource) {
			var command = control.GetService<ISchedulerCommandFactoryService>()?.CreateCommand(SchedulerCommandId.SwitchActiveTab);
			ICommandUIState state = command?.CreateDefaultCommandUIState();
			// A state of another type is passed on unfilled, and ForceExecute then returns without
			// acting.
			TabCommandUIState tabState = state as TabCommandUIState;
			if (tabState != null) {
				tabState.ResourceCategoryId = resourceCategoryId;
				tabState.Resource = resource;
			}
			if (command == null)
				return;
			command.ForceExecute(state);
		}
		public SwitchActiveTabCommand(ISchedulerCommandTarget target) : base(target) { }
		public override SchedulerMenuItemId MenuId { get { return SchedulerMenuItemId.None; } }
		public override SchedulerStringId MenuCaptionStringId { get { return SchedulerStringId.WinButton_TabHeader; } }
		public override SchedulerStringId DescriptionStringId { get { return SchedulerStringId.WinButton_TabHeader; } }
		public override void ForceExecute(ICommandUIState state) {
			if (state == null)
				return;
			SchedulerControl schedulerControl = (SchedulerControl)Control?.Owner;
			var tabState = state as TabCommandUIState;
			// Returns silently when there is no SchedulerControl owner or when the state is not a
			// TabCommandUIState.
			if (schedulerControl == null || tabState == null)
				return;
			schedulerControl.BeginUpdate();
			try {
					// The category controller is updated before the selection, both within one
					// BeginUpdate batch that the finally block closes.
					schedulerControl.ResourceCategoryController.SetActiveResource(tabState.ResourceCategoryId, tabState.Resource);
					schedulerControl.Selection.Resource = tabState.Resource;
			} finally {
				schedulerControl.UpdateAccessibility(Accessibility.AccessibilityChangeType.View);
				schedulerControl.EndUpdate();
			}
		}
		public override ICommandUIState CreateDefaultCommandUIState() {
			return new TabCommandUIState();
		}
		protected override void UpdateUIStateCore(ICommandUIState state) { }
	}
}
