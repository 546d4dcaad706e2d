/*
 * Renames a table by running the spreadsheet's rename-table command with a string-valued UI state
 * whose value is the TableName request parameter.
 */
using CYMENEX.Office.Internal;
using CYMENEX.Utils.Commands;
using CYMENEX.Web.Office.Internal;
using CYMENEX.SyvoRia.Commands;
namespace CYMENEX.Web.ASPxSpreadsheet.Internal.Commands {
	public class RenameTableWebCommand : StandardCommandExecuteImplementationBase {
		protected const string TableNameParamName = "TableName";
		public RenameTableWebCommand(WebSpreadsheetCommandContext context) : base(context) { }
		protected string TableName { get { return RequestParams[TableNameParamName]; } }
		protected override SpreadsheetCommand CreateSpreadsheetCommand() {
			return InnerControl.CreateCommand(SpreadsheetCommandId.TableToolsRenameTable);
		}
		protected override ICommandUIState CreateCommandState(SpreadsheetCommand spreadsheetCommand) {
			// The name text reaches the command as sent, with no trimming or checks here.
			return new DefaultValueBasedCommandUIState<string>() { Value = TableName };
		}
	}
}
