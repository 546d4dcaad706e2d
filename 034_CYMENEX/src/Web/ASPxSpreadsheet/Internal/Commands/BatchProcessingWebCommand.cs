/*
 * Runs a batch of client commands in one request. The serialized list under the "Commands" request
 * parameter goes, together with the render helper, to SpreadsheetBatchCommandHelper, whose Update
 * does the work.
 */
#region Using Directives


using CYMENEX.Utils.Commands;
using CYMENEX.Spreadsheet;
using CYMENEX.SyvoRia.Commands;

#endregion

namespace CYMENEX.Web.ASPxSpreadsheet.Internal.Commands {

    public class BatchProcessingWebCommand : StandardCommandExecuteImplementationBase {
        internal const string CommandsJSONParamName = "Commands";

        public BatchProcessingWebCommand(WebSpreadsheetCommandContext context) : base(context) {

        }

        protected string ExecutedCommands { get { return RequestParams[CommandsJSONParamName]; } }

        protected override bool CommandExecuteAllowed() {
            return true;
        }
        public override void Execute() {
            if (CommandExecuteAllowed()) {
                SpreadsheetBatchCommandHelper helper = new SpreadsheetBatchCommandHelper(RenderHelper, ExecutedCommands);
                helper.Update();
            }
        }
        /// <summary>
        /// The Execute override here never calls these factory methods, so they return null; it
        /// also does not call base.Execute.
        /// </summary>
        protected override SpreadsheetCommand CreateSpreadsheetCommand() {
            return null;
        }
        protected override ICommandUIState CreateCommandState(SpreadsheetCommand spreadsheetCommand) {
            return null;
        }
    }
}
