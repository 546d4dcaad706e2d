/*
 * Handles the client's save request through CustomCommandExecuteImplementationBase, adding only a
 * permission check.
 */
using CYMENEX.Utils.Commands;
using CYMENEX.SyvoRia.Commands;
using CYMENEX.SyvoRia.Web.Internal;
using CYMENEX.SyvoRia.Model;

namespace CYMENEX.Web.ASPxSpreadsheet.Internal.Commands {
	public class FileSaveWebCommand : CustomCommandExecuteImplementationBase {
		public FileSaveWebCommand(WebSpreadsheetCommandContext context)
			: base(context) {
		}
		protected override bool CommandExecuteAllowed() {
			// Both the base conditions and SaveAllowed must be true.
			return base.CommandExecuteAllowed() && InnerControl.Options.InnerBehavior.SaveAllowed;
		}
	}
}
