/*
 * Creates a new SeriesEx for a chart and applies defaults chosen by the chart's layout.
 * SeriesExBuilderFactory picks a builder from that layout. Build then creates the series with a
 * layout and a new unique id, and hands it to the subclass's SetupSeries, which sets label,
 * binning or quartile options. A Pareto chart's series is created with the clustered column layout
 * and category binning.
 */
using System;

namespace CYMENEX.SyvoRia.Model {
    #region SeriesExBuilderBase

    /// <summary>
    /// Template for series builders: Build fixes the steps, and subclasses only fill in
    /// SetupSeries.
    /// </summary>
    public abstract class SeriesExBuilderBase {

        #region Properties

        IChartEx Chart { get; }

        #endregion

        protected abstract void SetupSeries(SeriesEx series);

        protected SeriesExBuilderBase(IChartEx chart) {
            this.Chart = chart;
        }

        /// <summary>
        /// Each call makes a fresh series with a new GUID. The GUID is formatted with "B" as 32 hex
        /// digits with hyphens inside braces, so repeated builds get different UniqueIdx values.
        /// </summary>
        public SeriesEx Build() {

            var result = new SeriesEx(Chart) {
                Layout = SeriesLayout,
                UniqueIdx = Guid.NewGuid().ToString("B"),
            };

            // SetupSeries runs after Layout and UniqueIdx are set, so subclasses work on a series
            // whose layout is already final.
            SetupSeries(result);

            return result;
        }


        /// <summary>
        /// ParetoLine charts get a ClusteredColumn series, and every other layout passes through
        /// unchanged.
        /// </summary>
        SeriesExLayout SeriesLayout => Chart.Layout == SeriesExLayout.ParetoLine
            ? SeriesExLayout.ClusteredColumn
            : Chart.Layout;
    }
    #endregion

    #region BoxAndWhiskerSeriesBuilder

    public class BoxAndWhiskerSeriesBuilder : SeriesExBuilderBase {
        public BoxAndWhiskerSeriesBuilder(IChartEx chart) : base(chart) {}

        /// <summary>
        /// Turns on both the mean marker and outliers by combining the two visibility flags, and
        /// selects the exclusive quartile method.
        /// </summary>
        protected override void SetupSeries(SeriesEx series) {
            series.LayoutProperties.ElementVisibility = ChartExElementVisibility.MeanMarker | ChartExElementVisibility.Outliers;
            series.LayoutProperties.QuartileMethod = HistogramQuartileMethod.Exclusive;
        }
    }
    #endregion

    #region FunnelSeriesBuilder

    public class FunnelSeriesBuilder : SeriesExBuilderBase {
        public FunnelSeriesBuilder(IChartEx chart) : base(chart) {}
        /// <summary>
        /// Turns data labels on and shows values in them.
        /// </summary>
        protected override void SetupSeries(SeriesEx series) {
            series.DataLabels.Apply = true;
            series.DataLabels.LabelVisibility = DataLabelVisibility.Value;
        }
    }
    #endregion

    #region HistogramSeriesBuilder
    public class HistogramSeriesBuilder : SeriesExBuilderBase {
        public HistogramSeriesBuilder(IChartEx chart) : base(chart) {}

        /// <summary>
        /// Bins are chosen automatically, and intervals are closed on the right.
        /// </summary>
        protected override void SetupSeries(SeriesEx series) {
            series.LayoutProperties.Binning.BinningType = HistogramBinningType.Automatic;
            series.LayoutProperties.Binning.IntervalClosed = HistogramIntervalClosed.Right;
        }
    }
    #endregion

    #region ParetoSeriesBuilder

    public class ParetoSeriesBuilder : SeriesExBuilderBase {
        public ParetoSeriesBuilder(IChartEx chart) : base(chart) {}
        /// <summary>
        /// Pareto series bin by category instead of automatically, and their layout is
        /// ClusteredColumn through the base class.
        /// </summary>
        protected override void SetupSeries(SeriesEx series) {
            series.LayoutProperties.Binning.BinningType = HistogramBinningType.ByCategory;
        }
    }
    #endregion

    #region SunburstSeriesBuilder

    public class SunburstSeriesBuilder : SeriesExBuilderBase {
        public SunburstSeriesBuilder(IChartEx chart) : base(chart) {}
        /// <summary>
        /// Labels are turned on, show category names and are placed at the center.
        /// </summary>
        protected override void SetupSeries(SeriesEx series) {
            series.DataLabels.Apply = true;
            series.DataLabels.LabelVisibility = DataLabelVisibility.CategoryName;
            series.DataLabels.LabelPosition = DataLabelPosition.Center;
        }
    }
    #endregion

    #region TreemapSeriesBuilder

    public class TreemapSeriesBuilder : SeriesExBuilderBase {
        public TreemapSeriesBuilder(IChartEx chart) : base(chart) {}

        /// <summary>
        /// Labels show category names at the inside end, and parent labels overlap.
        /// </summary>
        protected override void SetupSeries(SeriesEx series) {
            series.DataLabels.Apply = true;
            series.DataLabels.LabelVisibility = DataLabelVisibility.CategoryName;
            series.DataLabels.LabelPosition = DataLabelPosition.InsideEnd;
            series.LayoutProperties.ParentLabelLayout = ChartExParentLabelLayout.Overlapping;
        }
    }
    #endregion

    #region WaterfallSeriesBuilder

    public class WaterfallSeriesBuilder : SeriesExBuilderBase {
        public WaterfallSeriesBuilder(IChartEx chart) : base(chart) {}

        /// <summary>
        /// Labels show values and are placed at the outside end.
        /// </summary>
        protected override void SetupSeries(SeriesEx series) {
            series.DataLabels.Apply = true;
            series.DataLabels.LabelVisibility = DataLabelVisibility.Value;
            series.DataLabels.LabelPosition = DataLabelPosition.OutsideEnd;
        }
    }

    #endregion

    #region SeriesExBuilderFactory

    public static class SeriesExBuilderFactory {
        /// <summary>
        /// ClusteredColumn gets the histogram builder and ParetoLine gets the Pareto builder. Any
        /// layout without a case returns null, so callers must check the result before calling
        /// Build.
        /// </summary>
        public static SeriesExBuilderBase CreateBuilder(IChartEx chart) {
            switch (chart.Layout) {
                case SeriesExLayout.BoxWhisker:
                    return new BoxAndWhiskerSeriesBuilder(chart);
                case SeriesExLayout.ClusteredColumn:
                    return new HistogramSeriesBuilder(chart);
                case SeriesExLayout.Funnel:
                    return new FunnelSeriesBuilder(chart);
                case SeriesExLayout.ParetoLine:
                    return new ParetoSeriesBuilder(chart);
                case SeriesExLayout.Sunburst:
                    return new SunburstSeriesBuilder(chart);
                case SeriesExLayout.TreeMap:
                    return new TreemapSeriesBuilder(chart);
                case SeriesExLayout.Waterfall:
                    return new WaterfallSeriesBuilder(chart);
                default:
                    return null;
            }
        }
    }
    #endregion
}
