/*
 * Changes the selected chart's type from a web request. The inner control's chart-change-type
 * command gets a UI state whose value is built from the request's numeric "ChartType" parameter.
 */
namespace CYMENEX.Web.ASPxSpreadsheet.Internal.Commands {
    using CYMENEX.Utils.Commands;
    using CYMENEX.SyvoRia.Commands;
    using CYMENEX.SyvoRia.Internal;

    public class ChartChangeTypeSheetWebCommand : StandardCommandExecuteImplementationBase {
        protected const string ChartTypeParamName = "ChartType";
        public ChartChangeTypeSheetWebCommand(WebSpreadsheetCommandContext context) : base(context) {
        }
        protected string ChartType { get { return RequestParams[ChartTypeParamName]; } }
        protected override SpreadsheetCommand CreateSpreadsheetCommand() {
            return InnerControl.CreateCommand(SpreadsheetCommandId.ChartChangeType);
        }
        protected override ICommandUIState CreateCommandState(SpreadsheetCommand spreadsheetCommand) {
            DefaultValueBasedCommandUIState<SpreadsheetCommandId> state = new DefaultValueBasedCommandUIState<SpreadsheetCommandId>();
            // The "ChartType" text is parsed as an integer and turned into a SpreadsheetCommandId
            // through FromInt. int.Parse throws for text that is not an integer.
            state.Value = SpreadsheetCommandId.None.FromInt(int.Parse(ChartType));
            return state;
        }
    }
}
