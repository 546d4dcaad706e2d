/*
 * Formats the selection as a table through the inner FormatAsTable command, passing the StyleName
 * request value as the state's value.
 */
using System;
using CYMENEX.SyvoRia.Commands;
using CYMENEX.Utils.Commands;

namespace CYMENEX.Web.ASPxSpreadsheet.Internal.Commands {
    #region FormatAsTableWebCommand
    public class FormatAsTableWebCommand : StandardCommandExecuteImplementationBase {
        protected const string TableStyleNameParamName = "StyleName";
        protected string TableStyleName { get { return RequestParams[TableStyleNameParamName]; } }
        public FormatAsTableWebCommand(WebSpreadsheetCommandContext context) : base(context) { }
        protected override SpreadsheetCommand CreateSpreadsheetCommand() {
            return InnerControl.CreateCommand(SpreadsheetCommandId.FormatAsTable);
        }
        protected override ICommandUIState CreateCommandState(SpreadsheetCommand spreadsheetCommand) {
            // If the default state is not string-valued, the as cast gives null and the next line
            // throws; a missing StyleName sets Value to null.
            IValueBasedCommandUIState<String> commandState = spreadsheetCommand.CreateDefaultCommandUIState() as IValueBasedCommandUIState<String>;
            commandState.Value = TableStyleName;
            return commandState;
        }
    }
    #endregion
}
