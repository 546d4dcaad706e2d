/*
 * Maps the simple data filter request onto the inner DataFilterSimple command, handing it a new
 * string-valued UI state that carries no value from the request.
 */
using CYMENEX.SyvoRia.Commands;
using CYMENEX.Utils.Commands;

namespace CYMENEX.Web.ASPxSpreadsheet.Internal.Commands {
    #region DataFilterSimpleWebCommand
    public class DataFilterSimpleWebCommand : StandardCommandExecuteImplementationBase {
        public DataFilterSimpleWebCommand(WebSpreadsheetCommandContext context) : base(context) { }
        protected override SpreadsheetCommand CreateSpreadsheetCommand() {
            return InnerControl.CreateCommand(SpreadsheetCommandId.DataFilterSimple);
        }
        protected override ICommandUIState CreateCommandState(SpreadsheetCommand spreadsheetCommand) {
            return new DefaultValueBasedCommandUIState<string>();
        }
    }
    #endregion
}
