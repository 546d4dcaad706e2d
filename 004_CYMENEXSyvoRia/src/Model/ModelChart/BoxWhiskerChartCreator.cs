/*
 * Builds a box-and-whisker series for a ChartEx chart by overriding the ChartExCreator hooks.
 * CreateModelSerie always returns a BoxPlotSeries. When both data references are present,
 * SetupSeriesDataMembers binds the box parts to BoxWhiskerDataItem properties, creates a
 * BoxWhiskerDataSource and registers it with the chart. SetupSeries adds the mean line from the
 * series' visibility flags, and the empty SetupSeriesDataLabels means no data labels are set up
 * here.
 */
using CYMENEX.Charts.Model;
using CYMENEX.Office.Drawing;

namespace CYMENEX.SyvoRia.Model.ModelChart {
    public class BoxWhiskerChartCreator : ChartExCreator {
        /// <summary>
        /// Holds the source created by the latest SetupSeriesDataMembers call that had both
        /// references. A later call replaces it, although every source created stays registered
        /// with the chart.
        /// </summary>
        BoxWhiskerDataSource dataSource;

        public BoxWhiskerChartCreator(ChartEx spreadsheetChart)
            : base(spreadsheetChart) {
        }

        protected override bool DarkenBorderColor {
            get { return true; }
        }

        protected override SeriesModel CreateModelSerie(SeriesEx series) {
            return new BoxPlotSeries();
        }
        protected override void SetupSeriesDataMembers(SeriesModel modelSeries, SeriesEx series, ChartDataReference arguments, ChartDataReference values) {
            modelSeries.ArgumentScaleType = ArgumentScaleType.Qualitative;
            modelSeries.ValueScaleType = ValueScaleType.Numerical;
            // If either reference is null, the series keeps only its scale types and gets no data
            // members or data source.
            if (arguments != null && values != null) {
                modelSeries.DataMembers[DataMemberType.Argument] = nameof(BoxWhiskerDataItem.Name);
                modelSeries.DataMembers[DataMemberType.Box_Minimum] = nameof(BoxWhiskerDataItem.Min);
                modelSeries.DataMembers[DataMemberType.Box_LowerQuartile] = nameof(BoxWhiskerDataItem.Quartile1);
                modelSeries.DataMembers[DataMemberType.Box_Median] = nameof(BoxWhiskerDataItem.Median);
                modelSeries.DataMembers[DataMemberType.Box_UpperQuartile] = nameof(BoxWhiskerDataItem.Quartile3);
                modelSeries.DataMembers[DataMemberType.Box_Maximum] = nameof(BoxWhiskerDataItem.Max);

                ChartExElementVisibility visibility = series.LayoutProperties.ElementVisibility;
                // Mean and Outliers are bound only when their flags are set. The Outliers flag is
                // also passed to the data source, where it decides whether outliers widen the
                // value range reported by GetMinMax.
                if (visibility.HasFlag(ChartExElementVisibility.MeanMarker))
                    modelSeries.DataMembers[DataMemberType.Mean] = nameof(BoxWhiskerDataItem.Mean);
                if (visibility.HasFlag(ChartExElementVisibility.Outliers))
                    modelSeries.DataMembers[DataMemberType.Outliers] = nameof(BoxWhiskerDataItem.Outliers);
                dataSource = new BoxWhiskerDataSource(arguments, values, series.LayoutProperties.QuartileMethod, series.LayoutProperties.ElementVisibility.HasFlag(ChartExElementVisibility.Outliers));
                SpreadsheetChart.RegisterChartDataSource(dataSource);

                modelSeries.DataSource = dataSource;
            }
        }
        protected override void SetupSeries(SeriesModel modelSeries, SeriesEx series) {
            base.SetupSeries(modelSeries, series);
            BoxPlotSeries boxSeries = modelSeries as BoxPlotSeries;
            if (boxSeries != null)
                boxSeries.ShowMeanLine = series.LayoutProperties.ElementVisibility.HasFlag(ChartExElementVisibility.MeanLine);
        }
        /// <summary>
        /// The body is empty, so box series get no data label setup from this creator.
        /// </summary>
        protected override void SetupSeriesDataLabels(SeriesModel modelSeries, SeriesEx series, ChartDataReference arguments, ChartDataReference values) {
        }

    }
}
