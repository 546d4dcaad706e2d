/*
 * Unhides the sheet named in the "SheetName" request parameter by running the core UnhideSheet
 * command with that name as its UI state value.
 */
#region Using Directives


using CYMENEX.Utils.Commands;
using CYMENEX.Spreadsheet;
using CYMENEX.SyvoRia.Commands;

#endregion

namespace CYMENEX.Web.ASPxSpreadsheet.Internal.Commands {
    public class UnhideSheetWebCommand : StandardCommandExecuteImplementationBase {
        protected const string SheetNameParamName = "SheetName";

        public UnhideSheetWebCommand(WebSpreadsheetCommandContext context) : base(context) {

        }
        protected override SpreadsheetCommand CreateSpreadsheetCommand() {
            return InnerControl.CreateCommand(SpreadsheetCommandId.UnhideSheet);
        }
        protected override ICommandUIState CreateCommandState(SpreadsheetCommand spreadsheetCommand) {
            return new DefaultValueBasedCommandUIState<string>() { Value = SheetName };
        }
        /// <summary>
        /// Refused unless the worksheet options allow unhiding, in addition to the base check.
        /// </summary>
        protected override bool CommandExecuteAllowed() {
            return base.CommandExecuteAllowed() && InnerControl.Options.InnerBehavior.Worksheet.UnhideAllowed;
        }
        /// <summary>
        /// Read from the request without HTML decoding.
        /// </summary>
        protected string SheetName { get { return RequestParams[SheetNameParamName]; } }
    }
}
