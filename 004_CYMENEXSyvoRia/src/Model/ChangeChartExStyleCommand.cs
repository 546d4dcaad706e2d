/*
 * Switches a ChartEx to the style numbered styleId. A loader bound to the chart's style object
 * loads that entry for the chart's current layout, and the chart is invalidated so it is drawn
 * again.
 */
using CYMENEX.Office.Charts;

namespace CYMENEX.SyvoRia.Model {
    public class ChangeChartExStyleCommand : ErrorHandledWorksheetCommand {
        readonly ChartEx chart;
        readonly int styleId;

        public ChangeChartExStyleCommand(IErrorHandler errorHandler, ChartEx chart, int styleId)
            : base(chart.DocumentModel, errorHandler) {
            this.chart = chart;
            this.styleId = styleId;
        }

        protected internal override void ExecuteCore() {
            ChartExStyleLoader loader = new ChartExStyleLoader(chart.Style);
            loader.Load(chart.Layout, styleId);
            chart.Invalidate();
        }
    }
}
