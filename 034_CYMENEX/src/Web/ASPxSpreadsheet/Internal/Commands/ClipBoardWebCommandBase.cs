/*
 * Base for the clipboard web commands. It exposes the client's buffer identifier, parsed from the
 * request.
 */
using System;
using CYMENEX.Utils.Commands;
using CYMENEX.SyvoRia.Commands;
using CYMENEX.SyvoRia.Model;
using CYMENEX.SyvoRia.Commands.Internal;

namespace CYMENEX.Web.ASPxSpreadsheet.Internal.Commands {
	public abstract class ClipBoardWebCommandBase : StandardCommandExecuteImplementationBase {
		internal const string BufferIdParamName = "BufferId";
		public ClipBoardWebCommandBase(WebSpreadsheetCommandContext context)
			: base(context) {
		}
		protected Guid BufferId {
			// Guid.Parse throws if the parameter is absent or is not a valid GUID.
			get { return Guid.Parse(RequestParams[BufferIdParamName]); }
		}
	}
}
