/*
 * Rebuilds a ChartEx's series from a data range as ModifyChartExRangeCommand does, but always with
 * the direction given at construction instead of one chosen per range.
 */
using CYMENEX.Office;
using CYMENEX.Office.Charts;

namespace CYMENEX.SyvoRia.Model {
    public class ModifyChartExRangeFromDirectionCommand : ModifyChartExRangeCommand {
        readonly ChartViewSeriesDirection direction;
        public ModifyChartExRangeFromDirectionCommand(IDocumentModelPart documentModelPart, ChartEx chart, ChartViewSeriesDirection direction, IErrorHandler errorHandler)
            : base(documentModelPart, chart, errorHandler) {
            this.direction = direction;
        }

        protected override ChartViewSeriesDirection GetDirection(CellRange seriesRange) {
            return direction;
        }
    }
}
