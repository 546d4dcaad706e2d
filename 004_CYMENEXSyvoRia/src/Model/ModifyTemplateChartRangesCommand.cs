/*
 * Applies new data ranges to a chart built from a template, after checking that the new number of
 * series fits the template's views. Validate builds the series model and passes its new series
 * count to ChartTemplateUsageValidator. The validator walks the views and returns an error for a
 * stock view that needs more series than remain, or for a surface view left with fewer than two;
 * GetSeriesCountError maps the chart type to that error. ExecuteCore reuses the model built in
 * Validate, creating one only if none exists, and adds new series to the first view.
 */
using System;
using CYMENEX.Office;
namespace CYMENEX.SyvoRia.Model
{
    #region Template
    public class ModifyTemplateChartRangesCommand : ModifyChartRangesCommand
    {
        public ModifyTemplateChartRangesCommand(IDocumentModelPart documentModelPart, IErrorHandler errorHandler) :
            base(documentModelPart, errorHandler)
        {
        }
        protected internal override void ExecuteCore()
        {
            // BeginUpdate and EndUpdate bracket the changes, and the finally block makes EndUpdate
            // run even if setting the ranges throws.
            Chart.BeginUpdate();
            try
            {
                if (SeriesModel == null)
                    SetSeriesModel();
                SetRangesCore();
            }
            finally
            {
                Chart.EndUpdate();
            }
        }
        protected override ChartSeriesRangeModelBase CreateSeriesModel(CellRange seriesRange, ChartViewType viewType)
        {
            return ChartRangesCalculator.CreateModel(DataRange, seriesRange, viewType);
        }
        protected override IChartView GetViewForAddSeries()
        {
            return Views[0];
        }
        protected internal override bool Validate()
        {
            if (!base.Validate())
                return false;
            SetSeriesModel();
            IModelErrorInfo error = ChartTemplateUsageValidator.ValidateSeriesCount(Chart, SeriesModel.GetNewSeriesCount(0, SeriesRange), GetSeriesCountError);
            return HandleError(error);
        }
        /// <summary>
        /// Returns null for every chart type other than the four stock types and the four surface
        /// types listed.
        /// </summary>
        ModelErrorInfo GetSeriesCountError(ChartType chartType)
        {
            switch (chartType)
            {
                case ChartType.StockHighLowClose:
                    return new ModelErrorInfo(ModelErrorType.ErrorCreateStockHighLowCloseChart);
                case ChartType.StockOpenHighLowClose:
                    return new ModelErrorInfo(ModelErrorType.ErrorCreateStockOpenHighLowCloseChart);
                case ChartType.StockVolumeHighLowClose:
                   return new ModelErrorInfo(ModelErrorType.ErrorCreateStockVolumeHighLowCloseChart);
                case ChartType.StockVolumeOpenHighLowClose:
                    return new ModelErrorInfo(ModelErrorType.ErrorCreateStockVolumeOpenHighLowCloseChart);
                case ChartType.SurfaceWireframe3D:
                case ChartType.SurfaceWireframe:
                case ChartType.Surface:
                case ChartType.Surface3D:
                    return new ModelErrorInfo(ModelErrorType.ErrorCreateSurfaceChart);
                default:
                    return null;
            }
        }
    }
    #endregion

    #region ChartTemplateUsageValidator
    public class ChartTemplateUsageValidator
    {
        /// <summary>
        /// Consumes the series count view by view and stops once none remain; stockViewCount holds
        /// the index of the last stock view reached. Example: a chart whose only view is
        /// StockOpenHighLowClose, given 5 series, has 1 left over after that view, and because the
        /// stock view is view 0 this yields an error; given exactly 4 series, the result is null.
        /// </summary>
        public static IModelErrorInfo ValidateSeriesCount(Chart chart, int oldSeriesCount, Func<ChartType, ModelErrorInfo> GetSeriesCountError)
        {
            int seriesCount = oldSeriesCount;
            var views = chart.Views;
            var stockViewCount = -1;
            for (int i = 0; i < views.Count && seriesCount > 0; i++)
            {
                var view = views[i];
                if (view.ViewType == ChartViewType.Stock)
                {
                    var count = GetValidateStockSeriesCount(view.ChartType);
                    if (seriesCount < count)
                        return GetSeriesCountError(view.ChartType);
                    stockViewCount = i;
                    seriesCount -= count;
                }
                else
                {
                    // A non-stock view takes away as many series as it already holds, and a
                    // surface view needs at least two series remaining.
                    if (view.ViewType == ChartViewType.Surface && (seriesCount < 2))
                        return GetSeriesCountError(view.ChartType);
                    seriesCount -= view.Series.Count;
                }
            }
            if ((stockViewCount == 0) && (seriesCount > 0))
            {
                return GetSeriesCountError(views[0].ChartType);
            }
            return null;
        }
        /// <summary>
        /// Gives the number of series each stock chart type requires; any other type needs 0, so a
        /// stock view of another type consumes nothing.
        /// </summary>
        static int GetValidateStockSeriesCount(ChartType chartType)
        {
            switch (chartType)
            {
                case ChartType.StockHighLowClose:
                    return 3;
                case ChartType.StockOpenHighLowClose:
                    return 4;
                case ChartType.StockVolumeHighLowClose:
                    return 4;
                case ChartType.StockVolumeOpenHighLowClose:
                    return 5;
                default:
                    return 0;
            }
        }
    }
    #endregion
}
