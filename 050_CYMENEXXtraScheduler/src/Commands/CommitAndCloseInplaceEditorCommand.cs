/*
 * Commits the changes in the open inplace editor through the control's inplace edit controller.
 * The command has no menu id of its own, and it is enabled only while the scheduler state service
 * reports an open inplace editor.
 */
using CYMENEX.Utils.Commands;
using CYMENEX.XtraScheduler.Services;

namespace CYMENEX.XtraScheduler.Commands {
	public class CommitAndCloseInplaceEditorCommand : SchedulerMenuItemWinSimpleCommand {
		public CommitAndCloseInplaceEditorCommand(ISchedulerCommandTarget control) : base(control) {
		}
		public override Localization.SchedulerStringId DescriptionStringId { get { return Localization.SchedulerStringId.Description_CommitAndCloseInplaceEditorCommand; } }
		public override Localization.SchedulerStringId MenuCaptionStringId { get { return Localization.SchedulerStringId.Description_CommitAndCloseInplaceEditorCommand; } }
		public override SchedulerMenuItemId MenuId { get { return (SchedulerMenuItemId)(-1); } }
		protected internal override void ExecuteCore() {
			SchedulerControl.InplaceEditController.OnCommitChanges();
		}
		protected override void UpdateUIStateCore(ICommandUIState state) {
			// If the control has no ISchedulerStateService, the editor counts as closed, so the
			// command stays visible but disabled.
			bool isInplaceEditorOpened = SchedulerControl.GetService(typeof(ISchedulerStateService)) is ISchedulerStateService scheduler ? scheduler.IsInplaceEditorOpened : false;
			state.Visible = true;
			state.Enabled = isInplaceEditorOpened;
		}
	}
}
