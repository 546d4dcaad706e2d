/*
 * Changes the chart type of a ChartEx. Validate picks the path and stores it in changeToChartEx,
 * which ExecuteCore reads, so Validate must run first. A target that is another ChartEx layout
 * reworks the existing series in place through a per-layout builder taken from a shared table. Any
 * other target replaces the ChartEx on its sheet with a newly built classic Chart that keeps its
 * id, name, position, title, legend visibility and z-order. The nested builders set each series'
 * layout, data id, format index, visibility and binning, and the numeric dimension type of the
 * chart's data.
 */
using System;
using System.Collections.Generic;
using CYMENEX.Office;
using CYMENEX.Office.Charts;
using CYMENEX.SyvoRia.Utils;

namespace CYMENEX.SyvoRia.Model {
    public class ChangeChartExTypeCommand : ErrorHandledWorksheetCommand {
        /// <summary>
        /// Built on first access through CreateBuilderTable and shared by every instance of the
        /// command; ChangeChartExType looks up the builder for the target layout here.
        /// </summary>
        static readonly LazyDictionary<SeriesExLayout, ChartExBuilderBase> builderTable = 
            new LazyDictionary<SeriesExLayout, ChartExBuilderBase>(CreateBuilderTable);

        /// <summary>
        /// ClusteredColumn is served by HistogramBuilder. ParetoLine is served by ParetoBuilder,
        /// which alternates column and line series.
        /// </summary>
        static Dictionary<SeriesExLayout, ChartExBuilderBase> CreateBuilderTable() {
            return new Dictionary<SeriesExLayout, ChartExBuilderBase>() {
                { SeriesExLayout.BoxWhisker, new BoxWhiskerBuilder() },
                { SeriesExLayout.ClusteredColumn, new HistogramBuilder() },
                { SeriesExLayout.Funnel, new FunnelBuilder() },
                { SeriesExLayout.ParetoLine, new ParetoBuilder() },
                { SeriesExLayout.Sunburst, new SunburstBuilder() },
                { SeriesExLayout.TreeMap, new TreemapBuilder() },
                { SeriesExLayout.Waterfall, new WaterfallBuilder() },
            };
        }

        readonly ChartEx chartEx;
        readonly ChartType chartType;
        /// <summary>
        /// Set by Validate: true when the target is an Excel 2016 chart type, so the chart stays a
        /// ChartEx and only its layout changes.
        /// </summary>
        bool changeToChartEx;

        public ChangeChartExTypeCommand(ChartEx chartEx, ChartType chartType, IErrorHandler errorHandler)
            : base(chartEx.DocumentModel, errorHandler) {
            this.chartEx = chartEx;
            this.chartType = chartType;
        }

        protected internal override bool Validate() {
            changeToChartEx = ChartTypeHelper.IsExcel2016Chart(chartType);
            // A change to a classic type is always accepted; a ChartEx target is refused only when
            // it equals the current layout.
            return !changeToChartEx || chartEx.Layout != ChartTypeHelper.GetLayout(chartType);
        }

        protected internal override void ExecuteCore() {
            if (changeToChartEx)
                ChangeChartExType();
            else {
                ReplaceChartExWithChart();
            }
        }

        /// <summary>
        /// Gives the chart's referenced data range as an absolute covered range. It gives null when
        /// there is none or it lies on a sheet that is not a Worksheet, and the new chart's builder
        /// then receives null.
        /// </summary>
        CellRange GetDataRange() {
            ChartReferencedRanges referencedRanges = chartEx.GetReferencedRanges();
            CellRangeBase range = referencedRanges.GetDataRangeCore(false);
            if (range == null || range.Worksheet == null || !(range.Worksheet is Worksheet))
                return null;
            return range.GetWithModifiedPositionType(PositionType.Absolute).GetCoveredRange();
        }
        /// <summary>
        /// The chart is built, positioned and titled before it takes the ChartEx's place, and its
        /// z-order is copied from the ChartEx after the swap.
        /// </summary>
        void ReplaceChartExWithChart() {
            InternalSheetBase sheetBase = (InternalSheetBase)chartEx.DocumentModelPart;
            Chart chart = CreateNewChart(sheetBase);
            PrepareChart(chart);
            ReplaceChartExCore(sheetBase, chart);
            chart.ZOrder = chartEx.ZOrder;
        }
        /// <summary>
        /// On a worksheet the ChartEx drawing is removed and the new chart inserted. Any other
        /// sheet is cast to Chartsheet, whose chart is replaced, so a sheet of another kind throws
        /// InvalidCastException.
        /// </summary>
        void ReplaceChartExCore(InternalSheetBase sheetBase, Chart chart) {
            Worksheet worksheet = sheetBase as Worksheet;
            if (worksheet != null) {
                worksheet.RemoveDrawing(chartEx);
                worksheet.InsertChart(chart);
            }
            else {
                Chartsheet chartsheet = (Chartsheet)sheetBase;
                chartsheet.ReplaceChart(chart);
            }
        }
        Chart CreateNewChart(InternalSheetBase sheet) {
            Chart chart = new Chart(sheet);
            chart.AutoTitleDeleted = true;
            // The replacement takes over the ChartEx's drawing id and name.
            chart.DrawingObject.Properties.Id = chartEx.DrawingObject.Properties.Id;
            chart.DrawingObject.Properties.Name = chartEx.DrawingObject.Properties.Name;
            chart.DrawingObject.AnchorType = AnchorType.TwoCell;
            
            ChartBuilderBase builder = ChartBuilderFactory.GetBuilder(chartType);
            // GetBuilder may return null; the chart is then returned with no series built from the
            // range.
            builder?.Execute(chart, GetDataRange());
            return chart;
        }
        void PrepareChart(Chart chart) {
            SetPosition(chart);
            // The title text is cloned for the new chart rather than shared with the ChartEx.
            chart.Title.Text = chartEx.Title.Text.CloneTo(chart);
            chart.Title.TextProperties.CopyFrom(chartEx.Title.TextProperties);
            chart.Legend.Visible = chartEx.Legend.Visible;
        }
        /// <summary>
        /// Copies the ChartEx's coordinates and size into the new anchor and marks all four cell
        /// bounds invalid, so the placement is carried by these coordinates rather than by stale
        /// from/to cells.
        /// </summary>
        void SetPosition(Chart chart) {
            AnchorData anchorData = chart.DrawingObject.GetAnchorData();
            anchorData.CoordinateX = chartEx.CoordinateX;
            anchorData.CoordinateY = chartEx.CoordinateY;
            anchorData.Width = chartEx.Width;
            anchorData.Height = chartEx.Height;
            anchorData.InvalidFromColumn = true;
            anchorData.InvalidFromRow = true;
            anchorData.InvalidToColumn = true;
            anchorData.InvalidToRow = true;
        }

        void ChangeChartExType() {
            SeriesExLayout oldLayout = chartEx.Layout;
            SeriesExLayout newLayout = ChartTypeHelper.GetLayout(chartType);
            SeriesExCollection series = chartEx.Series;
            int seriesCount = series.Count;
            // With no series there is nothing to rebuild, so only the layout is switched.
            if (seriesCount == 0) {
                chartEx.Layout = newLayout;
                return;
            }
            // Pareto keeps series in pairs, with a column at each even index and a line at each
            // odd index. Leaving Pareto removes the odd-index lines. Entering Pareto inserts a new
            // series after each existing one. Moves between two non-Pareto layouts keep the count.
            if (oldLayout == SeriesExLayout.ParetoLine)
                RemoveParetoSeries();
            else if(newLayout == SeriesExLayout.ParetoLine)
                AddParetoSeries();
            // Runs after the pair adjustment so GetLayout(i) sees the final series count.
            ChartExBuilderBase builder = builderTable.Value[newLayout];
            builder.SetupSeries(chartEx.Series, oldLayout);
            chartEx.Data.ForEach(builder.SetupData);
            chartEx.DetermineLayout();
            // Unit labels other than None and Percentage are cleared on every axis after the
            // layout is recomputed.
            chartEx.Axes.ForEach(UpdateAxisUnits);

            ChartExAxisBuilder axisBuilder = new ChartExAxisBuilder(chartEx);
            // The axis check is given the old layout so it can compare it with the new one.
            axisBuilder.CheckAfterLayoutChange(oldLayout);
        }
        void RemoveParetoSeries() {
            // Walks down from the last index in steps of two and stops above 0. With column, line,
            // column, line it removes index 3 then 1, leaving the two columns.
            for (int i = chartEx.Series.Count - 1; i > 0; i -= 2) {
                chartEx.Series.RemoveAt(i);
            }
        }
        void AddParetoSeries() {
            // Goes backwards so each insert lands after a series not yet shifted. With A, B: i=1
            // inserts after B, then i=0 after A, giving A, new, B, new.
            for (int i = chartEx.Series.Count - 1; i >= 0; i--) {
                chartEx.Series.Insert(i + 1, new SeriesEx(chartEx));
            }
        }
        void UpdateAxisUnits(AxisEx axis) {
            AxisUnitsEx units = axis.Units;
            AxisUnitType unitType = units.UnitType;
            // Percentage and None units survive a type change; any other unit type is reset and
            // its label text emptied.
            if (unitType != AxisUnitType.None && unitType != AxisUnitType.Percentage) {
                units.UnitType = AxisUnitType.None;
                units.Text = ChartText.Empty;
            }
        }

        #region ChartExBuilderBase
        /// <summary>
        /// SetupSeries visits series in order. Each gets the layout GetLayout(index) returns, the
        /// Exclusive quartile method, an emptied axis list and reset binning, and then
        /// SetupSeriesCore runs. SetupData sets every numeric dimension of a data set to
        /// NumericDimensionType.
        /// </summary>
        abstract class ChartExBuilderBase {
            protected abstract SeriesExLayout GetLayout(int index);
            protected virtual ChartExNumericDimensionType NumericDimensionType { get { return ChartExNumericDimensionType.Value; } }
            /// <summary>
            /// Recorded by SetupSeries before its loop so SetupSeriesCore overrides can branch on
            /// the layout being left.
            /// </summary>
            protected SeriesExLayout OldLayout { get; private set; }

            public void SetupSeries(SeriesExCollection collection, SeriesExLayout oldLayout) {
                OldLayout = oldLayout;
                for(int i = 0; i < collection.Count; i++) {
                    SeriesEx series = collection[i];
                    series.Layout = GetLayout(i);
                    series.LayoutProperties.QuartileMethod = HistogramQuartileMethod.Exclusive;
                    series.AxisIdx.Clear();
                    ResetBinning(series);
                    SetupSeriesCore(series, i);
                }
            }
            protected virtual void ResetBinning(SeriesEx series) {
                series.LayoutProperties.Binning.BinSize = 0;
                series.LayoutProperties.Binning.BinCount = 0;
                series.LayoutProperties.Binning.BinningType = HistogramBinningType.Automatic;
            }
            /// <summary>
            /// Default: series i reads data set i with format i, and only the first series stays
            /// visible; e.g. index 2 gets DataId 2 and is hidden.
            /// </summary>
            protected virtual void SetupSeriesCore(SeriesEx series, int index) {
                series.DataId = index;
                series.FormatIdx = index;
                series.Hidden = index > 0;
            }
            /// <summary>
            /// Non-numeric dimensions, such as string categories, are left as they are.
            /// </summary>
            public void SetupData(ChartDataEx data) {
                foreach (ChartExDataDimensionBase dimension in data.Dimensions) {
                    ChartExNumericDimension dim = dimension as ChartExNumericDimension;
                    if (dim != null)
                        dim.DimensionType = NumericDimensionType;

                }
            }
        }
        #endregion

        #region BoxWhiskerBuilder
        class BoxWhiskerBuilder : ChartExBuilderBase {
            /// <summary>
            /// Keeps the existing format index and shows every series, where the default would hide
            /// all but the first.
            /// </summary>
            protected override void SetupSeriesCore(SeriesEx series, int index) {
                series.DataId = index;
                series.Hidden = false;
            }
            protected override SeriesExLayout GetLayout(int index) {
                return SeriesExLayout.BoxWhisker;
            }
        }
        #endregion

        #region HistogramBuilder
        class HistogramBuilder : ChartExBuilderBase {
            /// <summary>
            /// Histogram bins are closed on the right. ResetBinning is emptied below, so existing
            /// bin size, count and type are kept.
            /// </summary>
            protected override void SetupSeriesCore(SeriesEx series, int index) {
                base.SetupSeriesCore(series, index);
                series.LayoutProperties.Binning.IntervalClosed = HistogramIntervalClosed.Right;
            }
            protected override SeriesExLayout GetLayout(int index) {
                return SeriesExLayout.ClusteredColumn;
            }
            protected override void ResetBinning(SeriesEx series) {
            }
        }
        #endregion
        #region ParetoBuilder
        class ParetoBuilder : ChartExBuilderBase {
            protected override void SetupSeriesCore(SeriesEx series, int index) {
                if (GetLayout(index) == SeriesExLayout.ClusteredColumn) {
                    // Each column-line pair shares one data set: column indices 0 and 2 get DataId
                    // 0 and 1.
                    series.DataId = index / 2;
                    series.FormatIdx = index;
                    series.Hidden = index > 0;
                    // Category binning is forced only when coming from a non-histogram layout; a
                    // histogram keeps its binning type, since ResetBinning is empty here.
                    if (OldLayout != SeriesExLayout.ClusteredColumn)
                        series.LayoutProperties.Binning.BinningType = HistogramBinningType.ByCategory;
                    // Columns are tied to axis 1, lines to axis 2.
                    series.AxisIdx.Add(1);
                } else {
                    // A line series gets a new braced GUID string as its unique id and points via
                    // OwnerIdx to the column just before it. No DataId is assigned to it here.
                    series.UniqueIdx = Guid.NewGuid().ToString("B");
                    series.FormatIdx = index;
                    series.OwnerIdx = index - 1;
                    series.Hidden = false;
                    series.AxisIdx.Add(2);
                }
            }
            protected override SeriesExLayout GetLayout(int index) {
                return (index % 2 == 0) ? SeriesExLayout.ClusteredColumn : SeriesExLayout.ParetoLine;
            }
            protected override void ResetBinning(SeriesEx series) {
            }
        }
        #endregion

        #region WaterfallBuilder
        class WaterfallBuilder : ChartExBuilderBase {
            protected override SeriesExLayout GetLayout(int index) {
                return SeriesExLayout.Waterfall;
            }
        }
        #endregion

        #region SunburstBuilder
        class SunburstBuilder : ChartExBuilderBase {
            /// <summary>
            /// Sunburst and treemap data use Size numeric dimensions instead of Value, as
            /// ChangeSeriesExValuesCommand also chooses for these layouts.
            /// </summary>
            protected override ChartExNumericDimensionType NumericDimensionType { get { return ChartExNumericDimensionType.Size; } }
            protected override SeriesExLayout GetLayout(int index) {
                return SeriesExLayout.Sunburst;
            }
        }
        #endregion
        #region TreemapBuilder
        class TreemapBuilder : ChartExBuilderBase {
            protected override ChartExNumericDimensionType NumericDimensionType { get { return ChartExNumericDimensionType.Size; } }
            protected override SeriesExLayout GetLayout(int index) {
                return SeriesExLayout.TreeMap;
            }
        }
        #endregion
        #region FunnelBuilder
        class FunnelBuilder : ChartExBuilderBase {
            protected override SeriesExLayout GetLayout(int index) {
                return SeriesExLayout.Funnel;
            }
        }
        #endregion
    }
}
