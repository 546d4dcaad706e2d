/*
 * Handles the client's save-as request through the work-session-changing base. It declares the
 * name of the file-path request parameter.
 */
using CYMENEX.Utils.Commands;
using CYMENEX.SyvoRia.Commands;
using CYMENEX.SyvoRia.Web.Internal;
using CYMENEX.SyvoRia.Model;

namespace CYMENEX.Web.ASPxSpreadsheet.Internal.Commands {
	public class FileSaveAsCommand : WorkSessionChangingCommandExecuteImplementation {
		internal const string FilePathParamName = "FilePath";
		public FileSaveAsCommand(WebSpreadsheetCommandContext context)
			: base(context) {
		}
		protected override bool CommandExecuteAllowed() {
			// Permission depends only on SaveAsAllowed. The base conditions are not consulted.
			return InnerControl.Options.InnerBehavior.SaveAsAllowed;
		}
	}
}
