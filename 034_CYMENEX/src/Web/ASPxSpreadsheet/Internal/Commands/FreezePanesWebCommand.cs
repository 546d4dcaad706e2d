/*
 * Freezes panes through the ViewFreezePanes command, using the command's default UI state. Unlike
 * the row and column freeze commands, it does not recalculate the scroll anchor afterwards.
 */
using CYMENEX.Utils.Commands;
using CYMENEX.SyvoRia.Commands;
using CYMENEX.SyvoRia.Web.Internal;

namespace CYMENEX.Web.ASPxSpreadsheet.Internal.Commands {
	public class FreezePanesWebCommand : StandardCommandExecuteImplementationBase {
		public FreezePanesWebCommand(WebSpreadsheetCommandContext context)
			: base(context) {
		}
		/// <summary>
		/// The default UI state is enough, because no extra value is passed to the command.
		/// </summary>
		protected override ICommandUIState CreateCommandState(SpreadsheetCommand spreadsheetCommand) {
			return spreadsheetCommand.CreateDefaultCommandUIState();
		}
		protected override SpreadsheetCommand CreateSpreadsheetCommand() {
			return InnerControl.CreateCommand(SpreadsheetCommandId.ViewFreezePanes);
		}
	}
}
