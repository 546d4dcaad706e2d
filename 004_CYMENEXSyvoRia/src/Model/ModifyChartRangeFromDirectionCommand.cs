/*
 * Modifies a chart's ranges as its base command does, but builds the series model with a fixed
 * series direction given at construction. Validate adds one check: it builds a trial model from
 * the data range using the first view's type. If that model has more than 255 series, it reports
 * MaxNumberOfSeriesPerChart through HandleError, and the result of HandleError decides whether the
 * command continues.
 */
using CYMENEX.Office;
namespace CYMENEX.SyvoRia.Model
{
    public class ModifyChartRangeFromDirectionCommand : ModifyChartRangesCommand
    {
        readonly ChartViewSeriesDirection direction;
        public ModifyChartRangeFromDirectionCommand(IDocumentModelPart documentModelPart, ChartViewSeriesDirection direction, IErrorHandler errorHandler) : base(documentModelPart, errorHandler)
        {
            this.direction = direction;
        }
        protected override ChartSeriesRangeModelBase CreateSeriesModel(CellRange seriesRange, ChartViewType viewType)
        {
            return ChartRangesCalculator.CreateModel(DataRange, seriesRange, viewType, direction);
        }
        protected internal override bool Validate()
        {
            bool canContinue = base.Validate();
            if (canContinue && DataRange != null)
            {
                ChartViewType viewType = GetFirstViewType();
                CellRange checkSeriesRange = ChartRangesCalculator.GetSeriesRange(DataRange, viewType);
                ChartSeriesRangeModelBase checkSeriesModel = ChartRangesCalculator.CreateModel(DataRange, checkSeriesRange, viewType, direction);
                // At 256 series the error is reported; at 255 the check passes.
                if (checkSeriesModel.SeriesCount > 255)
                {
                    IModelErrorInfo error = new ModelErrorInfo(ModelErrorType.MaxNumberOfSeriesPerChart);
                    canContinue = HandleError(error);
                }
            }
            return canContinue;
        }
    }
}
