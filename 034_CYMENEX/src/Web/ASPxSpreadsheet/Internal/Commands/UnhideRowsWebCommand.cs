/*
 * Unhides hidden rows on a web request. It runs the inner control's unhide-rows command with its
 * default state, and the base class selects the hidden rows first and restores the selection
 * afterwards.
 */
namespace CYMENEX.Web.ASPxSpreadsheet.Internal.Commands {
    using CYMENEX.Utils.Commands;
    using CYMENEX.SyvoRia.Commands;
    public class UnhideRowsWebCommand: UnhideRowsColumnsWebCommandBase {
        public UnhideRowsWebCommand(WebSpreadsheetCommandContext context): base(context) {
        }
        /// <summary>
        /// A value of true makes the base class create row intervals and check selection rows
        /// against the first visible row.
        /// </summary>
        protected override bool WorksWithRows { get { return true; } }
        protected override SpreadsheetCommand CreateSpreadsheetCommand() {
            return InnerControl.CreateCommand(SpreadsheetCommandId.UnhideRows);
        }
        protected override ICommandUIState CreateCommandState(SpreadsheetCommand spreadsheetCommand) {
            return spreadsheetCommand.CreateDefaultCommandUIState();
        }
        /// <summary>
        /// Execution also requires the row unhide option.
        /// </summary>
        protected override bool CommandExecuteAllowed() {
            return base.CommandExecuteAllowed() && InnerControl.Options.InnerBehavior.Row.UnhideAllowed;
        }
    }
}
