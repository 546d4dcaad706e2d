/*
 * Sets the sheet's default column width from a web request. The request's "DefaultColumnWidth"
 * integer becomes the value of the UI state for the inner control's format-default-column-width
 * command.
 */
namespace CYMENEX.Web.ASPxSpreadsheet.Internal.Commands {
    using CYMENEX.Utils.Commands;
    using CYMENEX.SyvoRia.Commands;
    using CYMENEX.SyvoRia.Internal;
    public class FormatDefaultColumnWidthWebCommand : StandardCommandExecuteImplementationBase {
        protected const string DefaultColumnWidthParamName = "DefaultColumnWidth";
        public FormatDefaultColumnWidthWebCommand(WebSpreadsheetCommandContext context) : base(context) {
        }
        /// <summary>
        /// The value is parsed on each read, and int.Parse throws on non-integer text. No bounds
        /// are applied before it reaches the command.
        /// </summary>
        protected int DefaultColumnWidth { get { return int.Parse(RequestParams[DefaultColumnWidthParamName]); } }
        protected override SpreadsheetCommand CreateSpreadsheetCommand() {
            return InnerControl.CreateCommand(SpreadsheetCommandId.FormatDefaultColumnWidth);
        }
        protected override ICommandUIState CreateCommandState(SpreadsheetCommand spreadsheetCommand) {
            DefaultValueBasedCommandUIState<int> state = new DefaultValueBasedCommandUIState<int>();
            state.Value = DefaultColumnWidth;
            return state;
        }
        /// <summary>
        /// Changing the default width counts as a column resize, so the column resize option must
        /// be enabled.
        /// </summary>
        protected override bool CommandExecuteAllowed() {
            return base.CommandExecuteAllowed() && InnerControl.Options.InnerBehavior.Column.ResizeAllowed;
        }
    }
}
