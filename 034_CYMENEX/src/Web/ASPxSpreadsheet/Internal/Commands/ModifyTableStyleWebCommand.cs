/*
 * Passes the StyleName request value to the inner ModifyTableStyles command as a string state
 * value.
 */
using System;
using CYMENEX.SyvoRia.Commands;
using CYMENEX.Utils.Commands;

namespace CYMENEX.Web.ASPxSpreadsheet.Internal.Commands {
    #region ModifyTableStyleWebCommand
    public class ModifyTableStyleWebCommand : StandardCommandExecuteImplementationBase {
        protected const string TableStyleNameParamName = "StyleName";
        protected string TableStyleName { get { return RequestParams[TableStyleNameParamName]; } }
        public ModifyTableStyleWebCommand(WebSpreadsheetCommandContext context) : base(context) { }
        protected override SpreadsheetCommand CreateSpreadsheetCommand() {
            return InnerControl.CreateCommand(SpreadsheetCommandId.ModifyTableStyles);
        }
        protected override ICommandUIState CreateCommandState(SpreadsheetCommand spreadsheetCommand) {
            // A state that is not string-valued makes the as cast null and the assignment below
            // throw; a missing StyleName leaves Value null.
            IValueBasedCommandUIState<String> commandState = spreadsheetCommand.CreateDefaultCommandUIState() as IValueBasedCommandUIState<String>;
            commandState.Value = TableStyleName;
            return commandState;
        }
    }
    #endregion
}
