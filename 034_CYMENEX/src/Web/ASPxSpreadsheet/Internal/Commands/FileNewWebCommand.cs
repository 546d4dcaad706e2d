/*
 * Handles the client's new-file request through the work-session-changing base. It is allowed only
 * when creating new documents is enabled.
 */
using CYMENEX.Utils.Commands;
using CYMENEX.SyvoRia.Commands;
using CYMENEX.SyvoRia.Web.Internal;
using CYMENEX.SyvoRia.Model;

namespace CYMENEX.Web.ASPxSpreadsheet.Internal.Commands {
	public class FileNewWebCommand : WorkSessionChangingCommandExecuteImplementation {
		public FileNewWebCommand(WebSpreadsheetCommandContext context)
			: base(context) {
		}
		protected override bool CommandExecuteAllowed() {
			// Both the base conditions and CreateNewAllowed must be true.
			return base.CommandExecuteAllowed() && InnerControl.Options.InnerBehavior.CreateNewAllowed;
		}
	}
}
