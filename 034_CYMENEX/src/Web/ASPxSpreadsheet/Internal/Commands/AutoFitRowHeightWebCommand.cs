/*
 * Handles a web request to auto-fit one row's height to its content. The request's "Index"
 * parameter becomes the RowIndex of the mouse-driven auto-fit command from the inner control,
 * which runs with its default UI state.
 */
using CYMENEX.Utils.Commands;
using CYMENEX.SyvoRia.Commands;
using CYMENEX.Web.ASPxSpreadsheet.Internal;
using CYMENEX.SyvoRia.Internal;

namespace CYMENEX.Web.ASPxSpreadsheet.Internal.Commands {
    public class AutoFitRowHeightWebCommand : StandardCommandExecuteImplementationBase {
        protected const string IndexParamName = "Index";
        /// <summary>
        /// The value is parsed on every read, and int.Parse throws when the parameter is not an
        /// integer string.
        /// </summary>
        protected int Index { get { return int.Parse(RequestParams[IndexParamName]); } }
        public AutoFitRowHeightWebCommand(WebSpreadsheetCommandContext context)
            : base(context) {
        }
        protected override SpreadsheetCommand CreateSpreadsheetCommand() {
            // The command is cast to its concrete type so that the row index can be assigned
            // before it runs.
            FormatAutoFitRowHeightUsingMouseCommand command = InnerControl.CreateCommand(SpreadsheetCommandId.FormatAutoFitRowHeightUsingMouse) as FormatAutoFitRowHeightUsingMouseCommand;
            command.RowIndex = Index;
            return command;
        }
        protected override ICommandUIState CreateCommandState(SpreadsheetCommand spreadsheetCommand) {
            return spreadsheetCommand.CreateDefaultCommandUIState();
        }
        /// <summary>
        /// Execution also needs both the row auto-fit option and the row resize option enabled,
        /// because auto-fitting changes the row height.
        /// </summary>
        protected override bool CommandExecuteAllowed() {
            return base.CommandExecuteAllowed() && InnerControl.Options.InnerBehavior.Row.AutoFitAllowed && InnerControl.Options.InnerBehavior.Row.ResizeAllowed;
        }
    }
}
