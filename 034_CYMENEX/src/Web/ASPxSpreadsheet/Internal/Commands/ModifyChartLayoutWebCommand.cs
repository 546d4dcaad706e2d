/*
 * Applies a chart layout preset named by a web request. The state for the inner control's
 * modify-layout command carries the ChartLayoutModifier whose ImageName equals the request's
 * "ChartLayoutPreset" text. The search only covers the modifiers of the preset category computed
 * for the current chart.
 */
namespace CYMENEX.Web.ASPxSpreadsheet.Internal.Commands {
    using CYMENEX.SyvoRia;
    using CYMENEX.Utils.Commands;
    using CYMENEX.SyvoRia.Commands;
    using CYMENEX.SyvoRia.Commands.Internal;
    using CYMENEX.SyvoRia.Internal;
    using CYMENEX.XtraChartsDesignerAdapter;

    public class ModifyChartLayoutWebCommand : StandardCommandExecuteImplementationBase {
        protected const string ChartLayoutPresetParamName = "ChartLayoutPreset";
        public ModifyChartLayoutWebCommand(WebSpreadsheetCommandContext context) : base(context) {
        }
        protected string CharLayoutPreset { get { return RequestParams[ChartLayoutPresetParamName]; } }
        protected override SpreadsheetCommand CreateSpreadsheetCommand() {
            return InnerControl.CreateCommand(SpreadsheetCommandId.ModifyChartLayout);
        }
        protected override ICommandUIState CreateCommandState(SpreadsheetCommand spreadsheetCommand) {
            // A separate ModifyChartLayoutCommand is built over the work session's control only to
            // compute the preset category. The command that actually runs comes from
            // CreateSpreadsheetCommand.
            ModifyChartLayoutCommand changeChartElementsCommand = new ModifyChartLayoutCommand((ISpreadsheetControl)RenderHelper.WorkSession.WebSpreadsheetControl);
            ChartLayoutModifier modifier = null;
            // The loop stops at the first modifier whose image name matches.
            foreach(ChartLayoutModifier currentModifier in ChartLayoutModifier.GetModifiers(changeChartElementsCommand.CalculateChartPresetCategory()))
            {
                if(currentModifier.ImageName == CharLayoutPreset)
                {
                    modifier = currentModifier;
                    break;
                }
            }
            DefaultValueBasedCommandUIState<ChartLayoutModifier> state = new DefaultValueBasedCommandUIState<ChartLayoutModifier>();
            // When no modifier in the category matches, the state value stays null.
            state.Value = modifier;
            return state;
        }
    }
}
