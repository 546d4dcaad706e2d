/*
 * Replays a batch of client-side commands on the server. The batch is a JSON array of strings, and
 * each string holds one command's context in query-string form with | between pairs. Before the
 * loop it saves the render helper's command context and a serialized selection of the active
 * sheet. For each command it binds that command's context, loads its active sheet and selection,
 * and executes it. Afterwards it binds the saved context again.
 */
using System.Collections;
using System.Collections.Specialized;
using System.Web;

using CYMENEX.Web.Internal;
using CYMENEX.SyvoRia;
using CYMENEX.SyvoRia.Model;

namespace CYMENEX.Web.ASPxSpreadsheet.Internal {
	class SpreadsheetBatchCommandHelper {
		string ExecutedCommands { get; set; }
		SpreadsheetRenderHelper RenderHelper;
		NameValueCollection CommandSelection;
		NameValueCollection CommandContext; 

		public SpreadsheetBatchCommandHelper(SpreadsheetRenderHelper renderHelper, string executedCommands) {
			RenderHelper = renderHelper;
			ExecutedCommands = executedCommands;
		}
		public void Update() {
			if (string.IsNullOrEmpty(ExecutedCommands))
				return;
			ArrayList commands = HtmlConvertor.FromJSON<ArrayList>(ExecutedCommands);
			if (commands == null || commands.Count <= 0)
				return;
			BeginControlUpdate();
			for (int i = 0; i < commands.Count; i++) {
				string commandText = commands[i] as string;
				if (string.IsNullOrEmpty(commandText))
					continue;
				LoadClientState(commandText);
				var command = Commands.WebSpreadsheetCommands.GetCommandFromContext(RenderHelper);
				if (command != null)
					command.Execute();				
			}
			EndControlUpdate();
		}
		protected void BeginControlUpdate() {
			CommandContext = RenderHelper.CommandContext;			
			CommandSelection = SelectionHelper.SerializeSelectionToContext(RenderHelper.ActiveSheet);
		}
		protected void EndControlUpdate() {
			RenderHelper.BindToContext(CommandContext);
			// The saved selection is reapplied only when LoadClientActiveSheet returns false for
			// the restored context.
			if (!RenderHelper.LoadClientActiveSheet())
				SelectionHelper.LoadClientSelection(RenderHelper.ActiveSheet, CommandSelection);
		}
		protected void LoadClientState(string commandContextString) {
			// For example, a=1|b=2 becomes a=1&b=2 and parses into two entries, a and b.
			NameValueCollection commandContext = HttpUtility.ParseQueryString(commandContextString.Replace("|", "&"));
			RenderHelper.BindToContext(commandContext);
			RenderHelper.LoadClientActiveSheet();
			SelectionHelper.LoadClientSelection(RenderHelper.ActiveSheet, commandContext);
		}
	}
}
