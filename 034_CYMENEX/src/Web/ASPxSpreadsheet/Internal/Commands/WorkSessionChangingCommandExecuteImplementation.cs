/*
 * Concrete work-session-changing command with empty hooks. Subclasses such as new, open and
 * save-as add only their permission checks, and everything else comes from
 * WorkSessionChangingCommandExecuteImplementationBase.
 */
using CYMENEX.Utils.Commands;
using CYMENEX.SyvoRia.Commands;
using CYMENEX.SyvoRia.Web.Internal;
using CYMENEX.SyvoRia.Model;

namespace CYMENEX.Web.ASPxSpreadsheet.Internal.Commands {
	public class WorkSessionChangingCommandExecuteImplementation : WorkSessionChangingCommandExecuteImplementationBase {
		public WorkSessionChangingCommandExecuteImplementation(WebSpreadsheetCommandContext context)
			: base(context) {
		}
		/// <summary>
		/// Has no execution logic of its own.
		/// </summary>
		protected override void CustomExecuteImplementation() {
		}
		/// <summary>
		/// Creates no spreadsheet command and no UI state; both factories return null.
		/// </summary>
		protected override SpreadsheetCommand CreateSpreadsheetCommand() {
			return null;
		}
		protected override ICommandUIState CreateCommandState(SpreadsheetCommand spreadsheetCommand) {
			return null;
		}
	}
}
