/*
 * Opens the data validation in-place editor by activating the hot zone held by the active view's
 * data validation layout, if there is one. Activation runs inside a UI update bracket on the
 * document model. The command is offered only while that editor is not already open.
 */
using CYMENEX.Utils.Commands;
using CYMENEX.SyvoRia.Layout;
using CYMENEX.SyvoRia.Localization;
using CYMENEX.SyvoRia.Model;

namespace CYMENEX.SyvoRia.Commands {
	public class DataValidationOpenEditorCommand : SpreadsheetMenuItemSimpleCommand {
		public DataValidationOpenEditorCommand(ISpreadsheetControl control)
			: base(control) {
		}
		public override SpreadsheetCommandId Id { get { return SpreadsheetCommandId.DataValidationOpenEditor; } }
		public override SyvoRiaStringId MenuCaptionStringId { get { return SyvoRiaStringId.MenuCmd_None; } }
		public override SyvoRiaStringId DescriptionStringId { get { return SyvoRiaStringId.MenuCmd_None; } }
		/// <summary>
		/// With no hot zone there is nothing to open, so the command does nothing.
		/// </summary>
		protected internal override void ExecuteCore() {
			DocumentModel.BeginUpdateFromUI();
			try {
				DataValidationHotZone hotZone = InnerControl.ActiveView.DataValidationLayout.HotZone;
				if (hotZone != null)
					hotZone.Activate();
			}
			finally {
				DocumentModel.EndUpdateFromUI();
			}
		}
		protected override void UpdateUIStateCore(ICommandUIState state) {
			CheckExecutedAtUIThread();
			ApplyCommandRestrictionOnEditableControl(state, DocumentCapability.Default, !InnerControl.IsDataValidationInplaceEditorActive);
		}
	}
}
