/*
 * Opens a resource selector for one category as a popup editor placed over given bounds. Execute
 * gets the ShowCategoryResourceSelector command from the factory service, fills a
 * ResourceCategoryCommandUIState with the category id and bounds, and force-executes it.
 * ForceExecute creates a CategoryResourceSelectorPopupContainerEdit, parents it to the owning
 * SchedulerControl, sizes it to the bounds, hands it the control and category id, and shows its
 * popup.
 */
using System.Drawing;
using CYMENEX.Utils.Commands;
using CYMENEX.XtraScheduler.Localization;
using CYMENEX.XtraScheduler.Native;
using CYMENEX.XtraScheduler.UI;

namespace CYMENEX.XtraScheduler.Commands {
	public class ShowCategoryResourceSelectorCommand : SchedulerCommand {		
		#region Static

		internal static void Execute(InnerSchedulerControl control, Rectangle bounds, object resourceCategoryId) {
			Command command = control.GetService<CYMENEX.XtraScheduler.Services.ISchedulerCommandFactoryService>()?.CreateCommand(SchedulerCommandId.ShowCategoryResourceSelector);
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
		public override SchedulerStringId MenuCaptionStringId { get { return (SchedulerStringId)SchedulerCommandStringId.ShowCategoryResourceSelector; } }
		public override SchedulerStringId DescriptionStringId { get { return (SchedulerStringId)SchedulerCommandStringId.ShowCategoryResourceSelector; } }
		#endregion		

		public ShowCategoryResourceSelectorCommand(ISchedulerCommandTarget target) : base(target) { }
		public override ICommandUIState CreateDefaultCommandUIState() {
			return new ResourceCategoryCommandUIState();			
		}
		public override void ForceExecute(ICommandUIState state) {
			if(state == null)
				return;
			// A new editor control is created on every execution and added to the scheduler
			// control by setting its Parent.
			CategoryResourceSelectorPopupContainerEdit categoryResourceSelector = new CategoryResourceSelectorPopupContainerEdit();
			SchedulerControl schedulerControl = (SchedulerControl)Control?.Owner;
			// After the null-state guard, the state is assumed to be a
			// ResourceCategoryCommandUIState.
			ResourceCategoryCommandUIState tabCommandUIState = state as ResourceCategoryCommandUIState;
			categoryResourceSelector.Parent = schedulerControl;
			// MinimumSize is set from the bounds before Bounds itself, so the editor cannot be
			// smaller than the stored bounds when they are applied.
			categoryResourceSelector.MinimumSize = tabCommandUIState.Bounds.Size;
			categoryResourceSelector.Bounds = tabCommandUIState.Bounds;
			categoryResourceSelector.SetParameters(schedulerControl, tabCommandUIState.ResourceCategoryId);
			categoryResourceSelector.ShowPopup();
		}
		protected override void UpdateUIStateCore(ICommandUIState state) {
		}
	}
}
