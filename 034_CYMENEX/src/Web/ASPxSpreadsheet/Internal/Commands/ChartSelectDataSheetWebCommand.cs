/*
 * Sets the data range of the selected chart from a web request. The command state first makes the
 * requested worksheet active if needed. It then passes the selected chart and the "SelectionRange"
 * text to the inner control's select-data command, or passes a plain default state when the
 * selection is not a regular chart.
 */
namespace CYMENEX.Web.ASPxSpreadsheet.Internal.Commands {
    using System.Linq;
    using CYMENEX.Utils.Commands;
    using CYMENEX.SyvoRia.Commands;
    using CYMENEX.SyvoRia.Internal;
    using CYMENEX.SyvoRia.Model;
    using CYMENEX.XtraChartsDesignerAdapter;
    public class ChartSelectDataSheetWebCommand : StandardCommandExecuteImplementationBase {
        protected const string ChartSelectDataParamName = "SelectionRange";
        protected const string ActiveSheetIndexParamName = "ActiveSheetIndex";
        public ChartSelectDataSheetWebCommand(WebSpreadsheetCommandContext context) : base(context) {
        }
        protected string ChartSelectData { get { return RequestParams[ChartSelectDataParamName]; } }
        /// <summary>
        /// The name says index, but the value is matched against each worksheet's SheetId, not
        /// against its position.
        /// </summary>
        protected int ActiveSheetIndex { get { return int.Parse(RequestParams[ActiveSheetIndexParamName]); } }
        protected override SpreadsheetCommand CreateSpreadsheetCommand() {
            return InnerControl.CreateCommand(SpreadsheetCommandId.ChartSelectData);
        }
        protected override ICommandUIState CreateCommandState(SpreadsheetCommand spreadsheetCommand) {
            // Only visible worksheets are searched, and First returns the first sheet whose
            // SheetId matches.
            Worksheet sheet = Model.GetVisibleWorksheets().Where(i => i.SheetId == ActiveSheetIndex).First();
            // Switching the active sheet also raises two render flags, so the callback response
            // re-sends sheet info and the changed selection.
            if(sheet != null && Model.ActiveSheet.SheetId != sheet.SheetId) {
                Model.ActiveSheet = sheet;
                RenderHelper.SheetInfoUpdateRequired = true;
                RenderHelper.SelectionChangedOnCallback = true;
            }

            // Only a regular chart gets the data-selection info, which wraps the chart, the range
            // text and the flag false.
            if(sheet.Selection.SelectedChart.IsRegularChart) {
                ChartSelectDataInfoEx info = new ChartSelectDataInfoEx(sheet.Selection.SelectedChart as Chart, ChartSelectData, false);
                DefaultValueBasedCommandUIState<IChartSelectDataInfoEx> state = new DefaultValueBasedCommandUIState<IChartSelectDataInfoEx>();
                state.Value = info;
                return state;
            }
            // For any other selected chart, the command gets a state that carries no value.
            return new DefaultCommandUIState();
        }
    }
}
