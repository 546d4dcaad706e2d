/*
 * Inserts a table through the inner InsertTable command, passing an InsertTableViewModel built
 * from the SelectedRange and HasHeaders request values as the state value. The style comes from
 * the virtual GetTableStyleName, which is empty here so that subclasses can supply one.
 */
using System;
using CYMENEX.SyvoRia.Forms;
using CYMENEX.Utils.Commands;
using CYMENEX.SyvoRia.Commands;

namespace CYMENEX.Web.ASPxSpreadsheet.Internal.Commands {
    #region InsertTableWebCommand
    public class InsertTableWebCommand : StandardCommandExecuteImplementationBase {
        protected const string TableRangeParamName = "SelectedRange";
        protected const string TableHasHeadersParamName = "HasHeaders";
        protected string TableRange { get { return RequestParams[TableRangeParamName]; } }
        /// <summary>
        /// Boolean.Parse accepts only "true" or "false" in any letter case and throws on anything
        /// else, including a missing value.
        /// </summary>
        protected bool TableHasHeaders { get { return Boolean.Parse(RequestParams[TableHasHeadersParamName]); } }
        public InsertTableWebCommand(WebSpreadsheetCommandContext context) : base(context) { }
        protected override SpreadsheetCommand CreateSpreadsheetCommand() {
            return InnerControl.CreateCommand(SpreadsheetCommandId.InsertTable);
        }
        protected override ICommandUIState CreateCommandState(SpreadsheetCommand spreadsheetCommand) {
            // If the default state is not InsertTableViewModel-valued, the as cast gives null and
            // the next line throws.
            IValueBasedCommandUIState<InsertTableViewModel> commandState = spreadsheetCommand.CreateDefaultCommandUIState() as IValueBasedCommandUIState<InsertTableViewModel>;
            commandState.Value = GetViewModel();
            return commandState;
        }
        protected InsertTableViewModel GetViewModel() {
            return new InsertTableViewModel(RenderHelper.WorkSession.WebSpreadsheetControl) {
                Reference = TableRange,
                Style = GetTableStyleName(),
                HasHeaders = TableHasHeaders
            };
        }
        protected virtual string GetTableStyleName() {
            return String.Empty;
        }
    }
    #endregion
}
