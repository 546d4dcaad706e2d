/*
 * Moves one ChartEx series one step forward or back in the series list, or to either end. Validate
 * refuses Pareto charts, whose series come in column-line pairs, reporting the error through the
 * handler. Each move calls AssignSeriesFormatIdx first, then moves, then ChangeVisibility. A move
 * past either end does nothing, not even those two calls.
 */
using CYMENEX.Office.Charts;

namespace CYMENEX.SyvoRia.Model {
    public class ChangeSeriesExOrderCommand : SeriesExCommand {
        readonly ChangeSeriesOrderType orderType;

        public ChangeSeriesExOrderCommand(IErrorHandler errorHandler, SeriesEx series, ChangeSeriesOrderType orderType)
            : base(errorHandler, series) {
            this.orderType = orderType;
        }

        protected internal override bool Validate() {
            if (!base.Validate())
                return false;
            if (Chart.Layout == SeriesExLayout.ParetoLine)
                return HandleError(new ModelErrorInfo(ModelErrorType.ChartExUnableToChangeSeriesOrder));
            return true;
        }
        
        protected internal override void ExecuteCore() {
            // Forward means toward index 0.
            int seriesIndex = Chart.Series.IndexOf(Series);
            switch (orderType) {
                case ChangeSeriesOrderType.BringForward:
                    // The first series has nothing ahead of it, so it is left as is.
                    if (seriesIndex > 0) {
                        AssignSeriesFormatIdx();
                        Chart.Series.Move(seriesIndex, seriesIndex - 1);
                        ChangeVisibility();
                    }
                    break;
                case ChangeSeriesOrderType.BringToFront:
                    if (seriesIndex > 0) {
                        AssignSeriesFormatIdx();
                        Chart.Series.Move(seriesIndex, 0);
                        ChangeVisibility();
                    }
                    break;
                case ChangeSeriesOrderType.SendBackward:
                    // The last series cannot go further back; with 4 series, index 3 is skipped.
                    if (seriesIndex < Chart.Series.Count - 1) {
                        AssignSeriesFormatIdx();
                        Chart.Series.Move(seriesIndex, seriesIndex + 1);
                        ChangeVisibility();
                    }
                    break;
                case ChangeSeriesOrderType.SendToBack:
                    if (seriesIndex < Chart.Series.Count - 1) {
                        AssignSeriesFormatIdx();
                        Chart.Series.Move(seriesIndex, Chart.Series.Count - 1);
                        ChangeVisibility();
                    }
                    break;
            }
        }
    }
}
