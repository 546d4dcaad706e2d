/*
 * Base for copy and cut. It puts the request's buffer id on the model just before the command runs
 * and clears it right after.
 */
using CYMENEX.Utils.Commands;
using CYMENEX.SyvoRia.Commands;

namespace CYMENEX.Web.ASPxSpreadsheet.Internal.Commands {
	public abstract class CopyCutWebCommandBase : ClipBoardWebCommandBase {
		public CopyCutWebCommandBase(WebSpreadsheetCommandContext context)
			: base(context) {
		}
		protected override ICommandUIState CreateCommandState(SpreadsheetCommand spreadsheetCommand) {
			return spreadsheetCommand.CreateDefaultCommandUIState();
		}
		protected override void OnBeforeCommandExecuted() {
			base.OnBeforeCommandExecuted();
			// The id is set after the base hook so that the executing command can see it.
			CopyClipboardHelper.SetBufferId(Model, BufferId);
		}
		protected override void OnAfterCommandExecuted() {
			base.OnAfterCommandExecuted();
			// The id is reset after execution so that it does not carry over to later commands on
			// this model.
			CopyClipboardHelper.ResetBufferId(Model);
		}
	}
}
