/*
 * Maps a client cut request to the CutSelection command. Execution is refused when cutting is
 * disabled in the behavior options.
 */
using CYMENEX.Utils.Commands;
using CYMENEX.SyvoRia.Commands;
using CYMENEX.SyvoRia.Web.Internal;

namespace CYMENEX.Web.ASPxSpreadsheet.Internal.Commands {
	public class CutWebCommand : CopyCutWebCommandBase {
		public CutWebCommand(WebSpreadsheetCommandContext context)
			: base(context) {
		}
		protected override SpreadsheetCommand CreateSpreadsheetCommand() {
			return InnerControl.CreateCommand(SpreadsheetCommandId.CutSelection);
		}
		protected override bool CommandExecuteAllowed() {
			// Both the base conditions and CutAllowed must be true.
			return base.CommandExecuteAllowed() && InnerControl.Options.InnerBehavior.CutAllowed;
		}		
	}
}
