/*
 * Defines the template for filling a ChartExStyle. Build resets the style to the state of a
 * freshly created one, stamps the id that the subclass supplies, and then calls one abstract
 * builder per style entry in a fixed order. Subclasses provide only StyleId and the per-entry
 * builders, and can use CreateSchemeColor to make theme colors in the entry's document model. The
 * three axis entries are reached through style.Axis, and the data point entry is passed as
 * IChartStyleDataPoint rather than ChartExStyleEntry.
 */
using CYMENEX.Office.Drawing;
using CYMENEX.Office.Model;

namespace CYMENEX.SyvoRia.Model {
    #region ChartExStyleBuilderBase
    public abstract class ChartExStyleBuilderBase : IChartExStyleBuilder {
        /// <summary>
        /// This id is written to the style on every Build, after the reset, so the reset cannot
        /// overwrite it.
        /// </summary>
        protected abstract int StyleId { get; }
        /// <summary>
        /// Each entry is handed to its builder once per call. A subclass that leaves an entry
        /// untouched therefore gets the fresh default from the reset rather than a value left over
        /// from an earlier build.
        /// </summary>
        public void Build(ChartExStyle style) {
            Clear(style);
            style.Id = StyleId;

            BuildAxisTitle(style.AxisTitle);
            BuildCategoryAxis(style.Axis.Category);
            BuildChartArea(style.ChartArea);
            BuildDataLabel(style.DataLabel);
            BuildDataLabelCallout(style.DataLabelCallout);
            BuildDataPoint(style.DataPoint);
            BuildDataTable(style.DataTable);
            BuildDownBar(style.DownBar);
            BuildDropLine(style.DropLine);
            BuildErrorBar(style.ErrorBar);
            BuildFloor(style.Floor);
            BuildGridlineMajor(style.GridlineMajor);
            BuildGridlineMinor(style.GridlineMinor);
            BuildHiLowLine(style.HighLowLine);
            BuildLeaderLine(style.LeaderLine);
            BuildLegend(style.Legend);
            BuildPlotArea(style.PlotArea);
            BuildPlotArea3D(style.PlotArea3D);
            BuildSeriesAxis(style.Axis.Series);
            BuildSeriesLine(style.SeriesLine);
            BuildTitle(style.Title);
            BuildTrendline(style.Trendline);
            BuildTrendlineLabel(style.TrendlineLabel);
            BuildUpBar(style.UpBar);
            BuildValueAxis(style.Axis.Value);
            BuildWall(style.Wall);
        }

        /// <summary>
        /// Resets the style by copying a newly constructed style with the same parent over it,
        /// instead of clearing each entry separately.
        /// </summary>
        void Clear(ChartExStyle style) {
            ChartExStyle clearStyle = new ChartExStyle(style.Parent);
            style.CopyFromCore(clearStyle);
        }

        protected abstract void BuildAxisTitle(ChartExStyleEntry styleEntry);

        protected abstract void BuildCategoryAxis(ChartExStyleEntry styleEntry);

        protected abstract void BuildChartArea(ChartExStyleEntry styleEntry);

        protected abstract void BuildDataLabel(ChartExStyleEntry styleEntry);

        protected abstract void BuildDataLabelCallout(ChartExStyleEntry styleEntry);

        protected abstract void BuildDataPoint(IChartStyleDataPoint dataPoint);

        protected abstract void BuildDataTable(ChartExStyleEntry styleEntry);

        protected abstract void BuildDownBar(ChartExStyleEntry styleEntry);

        protected abstract void BuildDropLine(ChartExStyleEntry styleEntry);

        protected abstract void BuildErrorBar(ChartExStyleEntry styleEntry);

        protected abstract void BuildFloor(ChartExStyleEntry styleEntry);

        protected abstract void BuildGridlineMajor(ChartExStyleEntry styleEntry);

        protected abstract void BuildGridlineMinor(ChartExStyleEntry styleEntry);

        protected abstract void BuildHiLowLine(ChartExStyleEntry styleEntry);

        protected abstract void BuildLeaderLine(ChartExStyleEntry styleEntry);

        protected abstract void BuildLegend(ChartExStyleEntry styleEntry);

        protected abstract void BuildPlotArea(ChartExStyleEntry styleEntry);

        protected abstract void BuildPlotArea3D(ChartExStyleEntry styleEntry);

        protected abstract void BuildSeriesAxis(ChartExStyleEntry styleEntry);

        protected abstract void BuildSeriesLine(ChartExStyleEntry styleEntry);

        protected abstract void BuildTitle(ChartExStyleEntry styleEntry);

        protected abstract void BuildTrendline(ChartExStyleEntry styleEntry);

        protected abstract void BuildTrendlineLabel(ChartExStyleEntry styleEntry);

        protected abstract void BuildUpBar(ChartExStyleEntry styleEntry);

        protected abstract void BuildValueAxis(ChartExStyleEntry styleEntry);

        protected abstract void BuildWall(ChartExStyleEntry styleEntry);

        /// <summary>
        /// Helper for subclasses that creates a scheme color in the entry's document model, so the
        /// color belongs to the same document as the entry it is set on.
        /// </summary>
        protected DrawingColor CreateSchemeColor(ChartExStyleEntry styleEntry, SchemeColorValues schemeColor) =>
            DrawingColor.Create(styleEntry.DocumentModel, DrawingColorModelInfo.CreateScheme(schemeColor));
    }
    #endregion
}
