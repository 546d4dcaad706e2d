/*
 * Renames a sheet by running the core RenameSheet command, with the "NewName" request parameter as
 * its UI state value.
 */
#region Using Directives


using CYMENEX.Utils.Commands;
using CYMENEX.Spreadsheet;
using CYMENEX.Web.Internal;
using CYMENEX.SyvoRia.Commands;

#endregion

namespace CYMENEX.Web.ASPxSpreadsheet.Internal.Commands {
    public class RenameSheetWebCommand : StandardCommandExecuteImplementationBase {
        protected const string NewNameParamName = "NewName";

        public RenameSheetWebCommand(WebSpreadsheetCommandContext context) : base(context) {

        }
        protected override SpreadsheetCommand CreateSpreadsheetCommand() {
            return InnerControl.CreateCommand(SpreadsheetCommandId.RenameSheet);
        }
        protected override ICommandUIState CreateCommandState(SpreadsheetCommand spreadsheetCommand) {
            return new DefaultValueBasedCommandUIState<string>() { Value = NewName };
        }
        /// <summary>
        /// Also requires the worksheet rename option, so the command is refused when renaming is
        /// switched off, even if the base check passes.
        /// </summary>
        protected override bool CommandExecuteAllowed() {
            return base.CommandExecuteAllowed() && InnerControl.Options.InnerBehavior.Worksheet.RenameAllowed;
        }

        /// <summary>
        /// Passed on as sent, with no HTML decoding.
        /// </summary>
        protected string NewName { get { return RequestParams[NewNameParamName]; } }
    }
}
