/*
 * Creates a ChartEx of an Excel 2016 chart type on the command's sheet, optionally fed from a cell
 * range, and exposes it as Chart through Result. Validate refuses a range that is not on a
 * worksheet or that overlaps a pivot table. A null range is accepted and gives a chart without
 * series. Building sets the layout, an automatic title and axes first. Series and legend from the
 * range follow, then the first colorful palette and the default style for the layout.
 */
using System;
using CYMENEX.Office;
using CYMENEX.Office.Charts;
using CYMENEX.SyvoRia.Utils;

namespace CYMENEX.SyvoRia.Model {
    public class CreateChartExCommand : ErrorHandledWorksheetCommand {
        readonly ChartType chartType;
        readonly CellRange range;
        public CreateChartExCommand(IDocumentModelPart documentModelPart, IErrorHandler errorHandler, ChartType chartType, CellRange range)
            : base(documentModelPart, errorHandler) {
            this.chartType = chartType;
            this.range = range;
        }

        public ChartEx Chart { get { return Result as ChartEx; } }

        protected internal override bool Validate() {
            IModelErrorInfo error = ValidateRange();
            return HandleError(error);
        }
        IModelErrorInfo ValidateRange() {
            if (range != null) {
                Worksheet worksheet = range.Worksheet as Worksheet;
                if (worksheet == null)
                    return new ModelErrorInfo(ModelErrorType.InvalidReference);
                if (worksheet.PivotTables.ContainsItemsInRange(range, true))
                    return new ModelErrorInfo(ModelErrorType.ChartDataRangeIntersectPivotTable);
            }
            return null;
        }

        protected internal override void ExecuteCore() {
            ChartEx chart = new ChartEx(new DrawingObject(Sheet), ChartEx.DefaultNamespaceTable);
            int maxDrawingId = Sheet.DrawingObjects.GetMaxDrawingId();
            chart.DrawingObject.Properties.Id = maxDrawingId + 1;
            // The id is one above the largest drawing id but the name uses that maximum itself:
            // with ids up to 3, the chart gets id 4 and name "Chart 3".
            chart.DrawingObject.Properties.Name = $"Chart {maxDrawingId}";
            chart.DrawingObject.AnchorType = AnchorType.TwoCell;
            chart.DrawingObject.Width = DocumentModel.UnitConverter.TwipsToModelUnits(7200);
            chart.DrawingObject.Height = DocumentModel.UnitConverter.TwipsToModelUnits(4320);
            BuildChart(chart);
            Result = chart;
        }
        SeriesExLayout GetChartLayout() {
            if (!ChartTypeHelper.IsExcel2016Chart(chartType))
                throw new InvalidOperationException("Not an Excel 2016 chart type");
            return ChartTypeHelper.GetLayout(chartType);
        }
        void BuildChart(ChartEx chart) {
            // Set first because the legend check and the default style builder read chart.Layout.
            chart.SetLayoutCore((int)GetChartLayout());
            chart.Title.Text = ChartText.Auto;
            ChartExAxisBuilder axisBuilder = new ChartExAxisBuilder(chart);
            axisBuilder.Build();
            if (range != null) {
                BuildSeries(chart);
                BuildLegend(chart);
            }
            IChartExColorBuilder colorBuilder = ColorBuilderFactory.Create(ChartExColors.ColorfulPalette1);
            colorBuilder.Build(chart.Style.ColorStyle);
            IChartExStyleBuilder styleBuilder = DefaultStyleBuilderFactory.Create(chart.Layout);
            styleBuilder.Build(chart.Style);
        }
        void BuildSeries(ChartEx chart) {
            // Series come from a nested ModifyChartExRangeCommand that shares this command's part
            // and error handler.
            ModifyChartExRangeCommand cmd = new ModifyChartExRangeCommand(DocumentModelPart, chart, ErrorHandler);
            cmd.DataRange = range;
            cmd.Execute();
        }
        void BuildLegend(ChartEx chart) {
            // Only treemap and waterfall get a visible legend, at the top and centered; other
            // layouts keep the default legend.
            if (chart.Layout == SeriesExLayout.TreeMap || chart.Layout == SeriesExLayout.Waterfall) {
                chart.Legend.Visible = true;
                chart.Legend.Position = SidePosition.Top;
                chart.Legend.Alignment = PositionAlign.Center;
            }
        }
    }
}
