/*
 * Maps a client copy request to the CopySelection command. Execution is refused when copying is
 * disabled in the control's behavior options.
 */
using CYMENEX.Utils.Commands;
using CYMENEX.SyvoRia.Commands;
using CYMENEX.SyvoRia.Web.Internal;
using System.Web;

namespace CYMENEX.Web.ASPxSpreadsheet.Internal.Commands {
	public class CopyWebCommand : CopyCutWebCommandBase {
		public CopyWebCommand(WebSpreadsheetCommandContext context)
			: base(context) {
		}
		protected override SpreadsheetCommand CreateSpreadsheetCommand() {
			return InnerControl.CreateCommand(SpreadsheetCommandId.CopySelection);
		}
		protected override bool CommandExecuteAllowed() {
			// Both the base conditions and CopyAllowed must be true.
			return base.CommandExecuteAllowed() && InnerControl.Options.InnerBehavior.CopyAllowed;
		}
	}
}
