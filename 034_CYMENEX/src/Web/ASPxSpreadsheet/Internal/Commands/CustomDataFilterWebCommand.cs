/*
 * Maps the custom data filter request onto the inner DataFilterCustom command, handing it a new
 * string-valued UI state that carries no value from the request.
 */
using CYMENEX.SyvoRia.Commands;
using CYMENEX.Utils.Commands;

namespace CYMENEX.Web.ASPxSpreadsheet.Internal.Commands {
    #region CustomDataFilterWebCommand
    public class CustomDataFilterWebCommand : StandardCommandExecuteImplementationBase {
        public CustomDataFilterWebCommand(WebSpreadsheetCommandContext context) : base(context) { }
        protected override SpreadsheetCommand CreateSpreadsheetCommand() {
            return InnerControl.CreateCommand(SpreadsheetCommandId.DataFilterCustom);
        }
        protected override ICommandUIState CreateCommandState(SpreadsheetCommand spreadsheetCommand) {
            return new DefaultValueBasedCommandUIState<string>();
        }
    }
    #endregion
}
