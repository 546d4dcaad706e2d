/*
 * Sets the height of the selected rows from a web request. The request's "RowHeight" integer
 * becomes the value of the UI state for the inner control's format-row-height command.
 */
namespace CYMENEX.Web.ASPxSpreadsheet.Internal.Commands {
    using CYMENEX.Utils.Commands;
    using CYMENEX.SyvoRia.Commands;
    using CYMENEX.SyvoRia.Internal;
    public class FormatRowHeightWebCommand: StandardCommandExecuteImplementationBase {
        protected const string RowHeightParamName = "RowHeight";
        public FormatRowHeightWebCommand(WebSpreadsheetCommandContext context) : base(context) {
        }
        /// <summary>
        /// The value is parsed on each read, and int.Parse throws on non-integer text. It is not
        /// clamped here, unlike the drag-resize row command.
        /// </summary>
        protected int RowHeight { get { return int.Parse(RequestParams[RowHeightParamName]); } }
        protected override SpreadsheetCommand CreateSpreadsheetCommand() {
            return InnerControl.CreateCommand(SpreadsheetCommandId.FormatRowHeight);
        }
        protected override ICommandUIState CreateCommandState(SpreadsheetCommand spreadsheetCommand) {
            DefaultValueBasedCommandUIState<int> state = new DefaultValueBasedCommandUIState<int>();
            state.Value = RowHeight;
            return state;
        }
        /// <summary>
        /// Execution needs the row resize option enabled in addition to the base checks.
        /// </summary>
        protected override bool CommandExecuteAllowed() {
            return base.CommandExecuteAllowed() && InnerControl.Options.InnerBehavior.Row.ResizeAllowed;
        }
    }
}
