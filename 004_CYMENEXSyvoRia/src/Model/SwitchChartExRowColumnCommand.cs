/*
 * Swaps a ChartEx's series between rows and columns by rebuilding it from its current data range
 * in the opposite direction.
 */
using CYMENEX.Office;
using CYMENEX.Office.Charts;

namespace CYMENEX.SyvoRia.Model {
    public class SwitchChartExRowColumnCommand : ModifyChartExRangeCommand {
        public SwitchChartExRowColumnCommand(ChartEx chart, IErrorHandler errorHandler) : base(chart.Worksheet, chart, errorHandler) {
        }
        protected internal override bool Validate() {
            // Validate also loads DataRange, so ExecuteCore relies on it having run. No data, or a
            // range not on a worksheet, refuses quietly. Too many series after the switch is
            // reported through the error handler.
            if (Chart.Data.Count == 0)
                return false;
            DataRange = GetDataRange();
            if (DataRange == null)
                return false;
            IModelErrorInfo error = ValidateMaxSeriesNumber();
            return HandleError(error);
        }
        CellRange GetDataRange() {
            ChartReferencedRanges referencedRanges = Chart.GetReferencedRanges();
            CellRangeBase range = referencedRanges.GetDataRangeCore(false);
            if (range == null || range.Worksheet == null || !(range.Worksheet is Worksheet))
                return null;
            return range.GetWithModifiedPositionType(PositionType.Absolute).GetCoveredRange();
        }
        protected override ChartViewSeriesDirection GetDirection(CellRange seriesRange) {
            ChartViewSeriesDirection direction = Chart.GetDirection();
            // Row becomes Column; any other direction becomes Row.
            return direction == ChartViewSeriesDirection.Row ?
                ChartViewSeriesDirection.Column : ChartViewSeriesDirection.Row;
        }
    }
}
