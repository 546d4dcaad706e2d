/*
 * Applies a chosen color palette to a ChartEx. A builder made for the palette rewrites the style's
 * color style. Each series then drops its own shape formatting and per-point overrides so the new
 * colors show, and the chart is invalidated.
 */
namespace CYMENEX.SyvoRia.Model {
    public class ChangeChartExColorsCommand : ErrorHandledWorksheetCommand {
        readonly ChartEx chart;
        readonly ChartExColors colors;

        public ChangeChartExColorsCommand(IErrorHandler errorHandler, ChartEx chart, ChartExColors colors)
            : base(chart.DocumentModel, errorHandler) {
            this.chart = chart;
            this.colors = colors;
        }

        protected internal override void ExecuteCore() {
            IChartExColorBuilder builder = ColorBuilderFactory.Create(colors);
            builder.Build(chart.Style.ColorStyle);
            foreach (SeriesEx series in chart.Series) {
                series.ShapeProperties.ResetToStyle();
                series.DataPoints.Clear();
            }
            chart.Invalidate();
        }
    }
}
