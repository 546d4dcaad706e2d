/*
 * Sets the width of the selected columns from a web request. The request's "ColumnWidth" integer
 * becomes the value of the UI state for the inner control's format-column-width command.
 */
namespace CYMENEX.Web.ASPxSpreadsheet.Internal.Commands {
    using CYMENEX.Utils.Commands;
    using CYMENEX.SyvoRia.Commands;
    using CYMENEX.SyvoRia.Internal;
    public class FormatColumnWidthWebCommand: StandardCommandExecuteImplementationBase {
        protected const string ColumnWidthParamName = "ColumnWidth";
        public FormatColumnWidthWebCommand(WebSpreadsheetCommandContext context) : base(context) {
        }
        /// <summary>
        /// The value is parsed on each read, and int.Parse throws on non-integer text. The number
        /// is passed on without any range check.
        /// </summary>
        protected int ColumnWidth { get { return int.Parse(RequestParams[ColumnWidthParamName]); } }
        protected override SpreadsheetCommand CreateSpreadsheetCommand() {
            return InnerControl.CreateCommand(SpreadsheetCommandId.FormatColumnWidth);
        }
        protected override ICommandUIState CreateCommandState(SpreadsheetCommand spreadsheetCommand) {
            DefaultValueBasedCommandUIState<int> state = new DefaultValueBasedCommandUIState<int>();
            state.Value = ColumnWidth;
            return state;
        }
        /// <summary>
        /// Execution needs the column resize option enabled in addition to the base checks.
        /// </summary>
        protected override bool CommandExecuteAllowed() {
            return base.CommandExecuteAllowed() && InnerControl.Options.InnerBehavior.Column.ResizeAllowed;
        }
    }
}
