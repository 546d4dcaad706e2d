/*
 * Handles a web request to auto-fit one column's width to its content. The request's "Index"
 * parameter is set as the ColumnIndex of the mouse-driven auto-fit command that the inner control
 * creates, and that command runs with its default UI state.
 */
using CYMENEX.Utils.Commands;
using CYMENEX.SyvoRia.Commands;
using CYMENEX.Web.ASPxSpreadsheet.Internal;
using CYMENEX.SyvoRia.Internal;

namespace CYMENEX.Web.ASPxSpreadsheet.Internal.Commands {
    public class AutoFitColumnWidthWebCommand : StandardCommandExecuteImplementationBase {
        protected const string IndexParamName = "Index";
        /// <summary>
        /// The value is parsed on every read, and int.Parse throws when the parameter is not an
        /// integer string.
        /// </summary>
        protected int Index { get { return int.Parse(RequestParams[IndexParamName]); } }
        public AutoFitColumnWidthWebCommand(WebSpreadsheetCommandContext context)
            : base(context) {
        }
        protected override SpreadsheetCommand CreateSpreadsheetCommand() {
            // The command is obtained from the inner control by id and then cast, so that the
            // column index can be assigned before it runs.
            FormatAutoFitColumnWidthUsingMouseCommand command = InnerControl.CreateCommand(SpreadsheetCommandId.FormatAutoFitColumnWidthUsingMouse) as FormatAutoFitColumnWidthUsingMouseCommand;
            command.ColumnIndex = Index;
            return command;
        }
        protected override ICommandUIState CreateCommandState(SpreadsheetCommand spreadsheetCommand) {
            return spreadsheetCommand.CreateDefaultCommandUIState();
        }
        /// <summary>
        /// Execution also needs both the column auto-fit option and the column resize option
        /// enabled, because auto-fitting changes the column width.
        /// </summary>
        protected override bool CommandExecuteAllowed() {
            return base.CommandExecuteAllowed() && InnerControl.Options.InnerBehavior.Column.AutoFitAllowed && InnerControl.Options.InnerBehavior.Column.ResizeAllowed;
        }
    }
}
