/*
 * Shows the "more resources" popup menu for a resource category tab strip. The static Execute gets
 * the MoreResourcesMenu command from the factory service, stores the category id and the button
 * bounds in a ResourceCategoryCommandUIState, and force-executes it. ForceExecute builds a
 * MoreResourcesPopupMenu for the owning SchedulerControl, fills it with entries for that category,
 * and opens it under the bounds.
 */
using System.Drawing;
using CYMENEX.Utils.Commands;
using CYMENEX.XtraScheduler.Design;
using CYMENEX.XtraScheduler.Localization;
using CYMENEX.XtraScheduler.Native;
using CYMENEX.XtraScheduler.Office.Internal;
using CYMENEX.XtraScheduler.Services;
namespace CYMENEX.XtraScheduler.Commands {
	#region MoreResourcesTabCommand
	public class MoreResourcesTabCommand : SchedulerCommand {
		#region Static

		internal static void Execute(InnerSchedulerControl control, Rectangle bounds, object resourceCategoryId) {
			Command command = control.GetService<ISchedulerCommandFactoryService>()?.CreateCommand(SchedulerCommandId.MoreResourcesMenu);
			ICommandUIState state = command?.CreateDefaultCommandUIState();
			ResourceCategoryCommandUIState tabCommandUIState = state as ResourceCategoryCommandUIState;
			if(tabCommandUIState != null) {
				tabCommandUIState.ResourceCategoryId = resourceCategoryId;
				tabCommandUIState.Bounds = bounds;
			}
			// Nothing runs if the factory service or the command is unavailable.
			command?.ForceExecute(state);
		}

		#endregion
		#region Properties
		public override SchedulerMenuItemId MenuId { get { return (SchedulerMenuItemId)(-1); } }
		public override SchedulerStringId MenuCaptionStringId { get { return (SchedulerStringId)SchedulerCommandStringId.MoreResourcesMenu; } }
		public override SchedulerStringId DescriptionStringId { get { return (SchedulerStringId)SchedulerCommandStringId.MoreResourcesMenu; } }
		#endregion

		public MoreResourcesTabCommand(ISchedulerCommandTarget target) : base(target) { }
		public override void ForceExecute(ICommandUIState state) {
			if(state == null)
				return;
			// Only a null state is guarded. The owner must be a SchedulerControl and the state a
			// ResourceCategoryCommandUIState for the following lines to work.
			SchedulerControl schedulerControl = (SchedulerControl)Control?.Owner;
			MoreResourcesPopupMenu moreResourcesPopupMenu = CreatePopupMenu();
			ResourceCategoryCommandUIState tabCommandUIState = state as ResourceCategoryCommandUIState;
			moreResourcesPopupMenu.PopulatePopupMenu(tabCommandUIState.ResourceCategoryId);
			// The popup is anchored at the bottom-left corner of the stored bounds. For example,
			// bounds at (40, 10) with size 20×16 place it at (40, 26), directly under the button.
			moreResourcesPopupMenu.ShowPopup(schedulerControl, new Point(tabCommandUIState.Bounds.Location.X, tabCommandUIState.Bounds.Bottom));
		}
		/// <summary>
		/// A new popup menu is created on every execution.
		/// </summary>
		MoreResourcesPopupMenu CreatePopupMenu() {
			return new MoreResourcesPopupMenu((SchedulerControl)Control?.Owner);
		}
		public override ICommandUIState CreateDefaultCommandUIState() {
			return new ResourceCategoryCommandUIState();
		}
		protected override void UpdateUIStateCore(ICommandUIState state) { }		
	}
	#endregion
}
