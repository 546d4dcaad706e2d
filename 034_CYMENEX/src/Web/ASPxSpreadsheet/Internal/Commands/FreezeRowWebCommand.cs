/*
 * Freezes the sheet's top row. After the command executes, it has the render helper recompute the
 * scroll anchor for the same command id.
 */
using CYMENEX.Web.ASPxSpreadsheet.Internal;
using CYMENEX.Utils.Commands;
using CYMENEX.SyvoRia.Commands;
using CYMENEX.SyvoRia.Internal;
using CYMENEX.SyvoRia.Web.Internal;

namespace CYMENEX.Web.ASPxSpreadsheet.Internal.Commands {
	public class FreezeRowWebCommand : StandardCommandExecuteImplementationBase {
		/// <summary>
		/// One property supplies the id both for creating the command and for the scroll-anchor
		/// calculation, so the two cannot disagree.
		/// </summary>
		SpreadsheetCommandId Command { get { return SpreadsheetCommandId.ViewFreezeTopRow; } }		
		public FreezeRowWebCommand(WebSpreadsheetCommandContext context)
			: base(context) {
		}
		protected override ICommandUIState CreateCommandState(SpreadsheetCommand spreadsheetCommand) {
			return spreadsheetCommand.CreateDefaultCommandUIState();
		}
		protected override SpreadsheetCommand CreateSpreadsheetCommand() {
			return InnerControl.CreateCommand(Command);
		}
		protected override void OnAfterCommandExecuted() {
			base.OnAfterCommandExecuted();
			// Runs after the base hook, once the row is frozen.
			RenderHelper.CalculateScrollAnchor(Command);
		}
	}
}
