/*
 * Unhides hidden columns on a web request. It runs the inner control's unhide-columns command with
 * its default state, and the base class adjusts the selection around execution.
 */
namespace CYMENEX.Web.ASPxSpreadsheet.Internal.Commands {
    using CYMENEX.Utils.Commands;
    using CYMENEX.SyvoRia.Commands;
    using CYMENEX.SyvoRia.Internal;
    public class UnhideColumnsWebCommand: UnhideRowsColumnsWebCommandBase {
        public UnhideColumnsWebCommand(WebSpreadsheetCommandContext context)
            : base(context) {
        }
        /// <summary>
        /// A value of false makes the base class build column intervals and compare selection
        /// columns, not rows.
        /// </summary>
        protected override bool WorksWithRows { get { return false; } }
        protected override SpreadsheetCommand CreateSpreadsheetCommand() {
            return InnerControl.CreateCommand(SpreadsheetCommandId.UnhideColumns);
        }
        protected override ICommandUIState CreateCommandState(SpreadsheetCommand spreadsheetCommand) {
            return spreadsheetCommand.CreateDefaultCommandUIState();
        }
        /// <summary>
        /// Execution also requires the column unhide option.
        /// </summary>
        protected override bool CommandExecuteAllowed() {
            return base.CommandExecuteAllowed() && InnerControl.Options.InnerBehavior.Column.UnhideAllowed;
        }
    }
}
