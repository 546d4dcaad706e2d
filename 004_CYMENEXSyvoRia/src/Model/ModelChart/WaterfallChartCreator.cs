/*
 * Turns the first series of a spreadsheet chart into a WaterfallSeries. It copies connector
 * visibility and subtotal indexes from the layout properties and binds a WaterfallDataSource
 * registered with the chart. It then colors the rising, falling and subtotal bars and the
 * connectors, and in black-and-white mode converts those colors to gray.
 */
using System.Collections.Generic;

using CYMENEX.Charts.Model;
using CYMENEX.Office.Drawing;

namespace CYMENEX.SyvoRia.Model.ModelChart {
    public class WaterfallChartCreator : ChartExCreator {

        public WaterfallChartCreator(ChartEx spreadsheetChart) : base(spreadsheetChart) {
        }

        #region ChartExCreator members

        protected override SeriesModel CreateModelSerie(SeriesEx series) {
            return new WaterfallSeries();
        }
        /// <summary>
        /// The cast relies on CreateModelSerie producing a WaterfallSeries. Connectors are shown
        /// only when the ConnectorLines flag is set in the element visibility bit mask, and
        /// subtotal indexes are appended as given.
        /// </summary>
        protected override void SetupSeries(SeriesModel modelSeries, SeriesEx series) {
            base.SetupSeries(modelSeries, series);
            WaterfallSeries waterfallSeries = (WaterfallSeries)modelSeries;
            SeriesExLayoutProperties layoutProperties = series.LayoutProperties;
            waterfallSeries.ShowConnectors = (layoutProperties.ElementVisibility & ChartExElementVisibility.ConnectorLines) != 0;
            waterfallSeries.Subtotals.AddRange(layoutProperties.Subtotals);
            SetupSeriesBarWidth(waterfallSeries);
        }
        /// <summary>
        /// Only series 0 is yielded; an empty Series collection yields nothing, so any further
        /// series are ignored.
        /// </summary>
        protected override IEnumerable<SeriesEx> GetSourceSeries() {
            if (SpreadsheetChart.Series.Count > 0)
                yield return SpreadsheetChart.Series[0];
        }
        protected override void SetupSeriesDataMembers(SeriesModel modelSeries, SeriesEx series, ChartDataReference arguments, ChartDataReference values) {
            // Without both arguments and values the series gets no scale types and no data source.
            if((arguments == null) || (values == null))
                return;
            modelSeries.ArgumentScaleType = GetArgumentScaleType(arguments, series);
            modelSeries.ValueScaleType = GetValueScaleType(values);
            IDataReference colorReference = GetColorReference(series);
            SetupSeriesDataMembersCore(modelSeries, colorReference);
            // The subtotal indexes also go to the data source, so its min/max treat those points
            // as resets of the running total.
            WaterfallDataSource dataSource = new WaterfallDataSource(arguments, values, colorReference, series.LayoutProperties.Subtotals);
            SpreadsheetChart.RegisterChartDataSource(dataSource);
            modelSeries.DataSource = dataSource;
        }
        protected override void SetupAppearance(SeriesModel modelSeries, SeriesEx series) {
            base.SetupAppearance(modelSeries, series);
            WaterfallSeries waterfallSeries = (WaterfallSeries)modelSeries;
            SetupWaterfallAppearance(waterfallSeries, series);
            SetupSeriesLineAppearance(waterfallSeries, series);
        }
        #endregion

        /// <summary>
        /// One calculator is reused with ItemIndex set to 0, 1 and 2 for the rising, falling and
        /// subtotal bars; fill color and fill style are read at each index.
        /// </summary>
        void SetupWaterfallAppearance(WaterfallSeries modelSeries, SeriesEx series) {
            AppearanceCalculator calculator = new AppearanceCalculator(SpreadsheetChart, SpreadsheetChart.Style.DataPoint.Point, series.ShapeProperties) {
                ItemCount = 4,
                ItemIndex = 0
            };
            modelSeries.RisingBarColor = calculator.GetFillColor();
            modelSeries.RisingBarFillStyle = calculator.GetFillStyle();

            calculator.ItemIndex = 1;
            modelSeries.FallingBarColor = calculator.GetFillColor();
            modelSeries.FallingBarFillStyle = calculator.GetFillStyle();

            calculator.ItemIndex = 2;
            modelSeries.SubtotalBarColor = calculator.GetFillColor();
            modelSeries.SubtotalBarFillStyle = calculator.GetFillStyle();
            // Gray conversion runs after all three colors are read; the three fill styles are
            // passed to ConvertFullStyle.
            if(SpreadsheetChart.BlackAndWhiteMode) {
                modelSeries.RisingBarColor = ChartAppearanceConverter.ConvertToGrayScale(modelSeries.RisingBarColor);
                modelSeries.FallingBarColor = ChartAppearanceConverter.ConvertToGrayScale(modelSeries.FallingBarColor);
                modelSeries.SubtotalBarColor = ChartAppearanceConverter.ConvertToGrayScale(modelSeries.SubtotalBarColor);
                ChartAppearanceConverter.ConvertFullStyle(modelSeries.RisingBarFillStyle);
                ChartAppearanceConverter.ConvertFullStyle(modelSeries.FallingBarFillStyle);
                ChartAppearanceConverter.ConvertFullStyle(modelSeries.SubtotalBarFillStyle);
            }

        }
        /// <summary>
        /// Connector color comes from the chart style's series line entry together with the series
        /// shape properties.
        /// </summary>
        void SetupSeriesLineAppearance(WaterfallSeries modelSeries, SeriesEx series) {
            AppearanceCalculator calculator = new AppearanceCalculator(SpreadsheetChart, SpreadsheetChart.Style.SeriesLine, series.ShapeProperties);
            modelSeries.ConnectorColor = calculator.GetLineColor();
            if (SpreadsheetChart.BlackAndWhiteMode)
                modelSeries.ConnectorColor = ChartAppearanceConverter.ConvertToGrayScale(modelSeries.ConnectorColor);
        }
    }
}
