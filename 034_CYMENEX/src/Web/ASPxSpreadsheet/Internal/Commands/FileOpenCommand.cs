/*
 * Handles the client's open-file request through the work-session-changing base, with permission
 * taken from the behavior options.
 */
using CYMENEX.Utils.Commands;
using CYMENEX.SyvoRia.Commands;
using CYMENEX.SyvoRia.Web.Internal;
using CYMENEX.SyvoRia.Model;

namespace CYMENEX.Web.ASPxSpreadsheet.Internal.Commands {
	public class FileOpenCommand : WorkSessionChangingCommandExecuteImplementation {
		public FileOpenCommand(WebSpreadsheetCommandContext context) : base(context) {

		}
		protected override bool CommandExecuteAllowed() {
			// Permission depends only on OpenAllowed. The base conditions are not consulted.
			return InnerControl.Options.InnerBehavior.OpenAllowed;
		}
	}
}
