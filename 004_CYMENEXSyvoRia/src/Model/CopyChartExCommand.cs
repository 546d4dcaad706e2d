/*
 * Copies a ChartEx into a worksheet; subclasses instead move it there from a worksheet or a
 * chartsheet, or move it onto a new chartsheet. ExecuteCore makes an empty ChartEx on the target,
 * lets CopyChartCore fill it, and gives it an id one above the target's largest drawing id. It
 * inserts the copy and only then calls RemoveSourceChart, so the source is dropped after its copy
 * exists. A plain copy leaves the source in place; the moves differ in what they copy and how they
 * drop the source.
 */
using CYMENEX.Office;
using CYMENEX.Office.Charts;
using CYMENEX.SyvoRia.Utils;

namespace CYMENEX.SyvoRia.Model {
    public abstract class CopyChartExCommandBase : ErrorHandledWorksheetCommand {
        protected abstract void RemoveSourceChart();

        protected CopyChartExCommandBase(IErrorHandler errorHandler, ChartEx sourceChart, Worksheet targetWorksheet)
            : base(sourceChart.DrawingObject.Sheet, errorHandler) {
            SourceChart = sourceChart;
            TargetWorksheet = targetWorksheet;
        }
        protected ChartEx SourceChart { get; }
        protected Worksheet TargetWorksheet { get; }

        protected internal override void ExecuteCore() {
            ChartEx chart = new ChartEx(new DrawingObject(TargetWorksheet), ChartEx.DefaultNamespaceTable);
            CopyChartCore(chart);
            int maxDrawingId = TargetWorksheet.DrawingObjects.GetMaxDrawingId();
            // E.g. drawings with ids up to 5 give the copy id 6.
            chart.DrawingObject.Properties.Id = maxDrawingId + 1;
            TargetWorksheet.InsertChart(chart);
            RemoveSourceChart();
        }
        protected virtual void CopyChartCore(ChartEx chart) {
            chart.CopyFrom(SourceChart);
        }
    }

    public class CopyChartExCommand : CopyChartExCommandBase {
        public CopyChartExCommand(IErrorHandler errorHandler, ChartEx sourceChart, Worksheet targetWorksheet) : base(errorHandler, sourceChart, targetWorksheet) {
        }
        protected override void RemoveSourceChart() {
        }
    }
    public class MoveChartExCommand : CopyChartExCommandBase {
        public MoveChartExCommand(IErrorHandler errorHandler, ChartEx sourceChart, Worksheet targetWorksheet) : base(errorHandler, sourceChart, targetWorksheet) {
        }
        /// <summary>
        /// After the full copy, the anchor takes the source's coordinates and size with all cell
        /// bounds marked invalid, so the chart keeps its place by coordinates.
        /// </summary>
        protected override void CopyChartCore(ChartEx chart) {
            base.CopyChartCore(chart);
            AnchorData anchorData = chart.DrawingObject.GetAnchorData();
            anchorData.CoordinateX = SourceChart.CoordinateX;
            anchorData.CoordinateY = SourceChart.CoordinateY;
            anchorData.Width = SourceChart.Width;
            anchorData.Height = SourceChart.Height;
            anchorData.InvalidFromColumn = true;
            anchorData.InvalidFromRow = true;
            anchorData.InvalidToColumn = true;
            anchorData.InvalidToRow = true;
        }
        protected override void RemoveSourceChart() {
            // The selection entry is removed while the source is still in the collection, before
            // the drawing itself is removed.
            Worksheet.Selection.SelectedDrawingIndexes.Remove(SourceChart.IndexInCollection);
            Worksheet.RemoveDrawing(SourceChart);
        }
    }
    public class MoveChartExFromChartsheetCommand : CopyChartExCommandBase {
        /// <summary>
        /// Null when the source chart is not on a chartsheet, which makes Validate refuse the
        /// command.
        /// </summary>
        Chartsheet Chartsheet { get { return SourceChart.Container as Chartsheet; } }

        public MoveChartExFromChartsheetCommand(IErrorHandler errorHandler, ChartEx chart, Worksheet targetWorksheet) : base(errorHandler, chart, targetWorksheet) {
        }
        protected internal override bool Validate() {
            return Chartsheet != null;
        }
        protected override void RemoveSourceChart() {
            // The target worksheet is made active before the chartsheet is removed, so the sheet
            // being removed is no longer the active one.
            SourceChart.Deactivate();
            int chartsheetIndex = DocumentModel.SheetOrderCollection.IndexOf(TargetWorksheet);
            DocumentModel.SetActiveSheetIndex(chartsheetIndex, false);
            DocumentModel.Chartsheets.Remove(Chartsheet);
        }
        protected override void CopyChartCore(ChartEx chart) {
            // CopyFromCore is used instead of CopyFrom. Margins, header/footer and a non-default
            // page setup come from the chartsheet's properties.
            chart.CopyFromCore(SourceChart);
            CopyPrintSettings(chart.PrintSettings, Chartsheet.Properties);
            SetupDrawingObjectProperties(chart);
        }
        void CopyPrintSettings(PrintSettings printSettings, ChartsheetProperties chartsheetProperties) {
            printSettings.PageMargins.CopyFrom(chartsheetProperties.Margins);
            printSettings.HeaderFooter.CopyFrom(chartsheetProperties.HeaderFooter);
            if (!chartsheetProperties.PrintSetup.IsDefault())
                printSettings.PageSetup.CopyFrom(chartsheetProperties.PrintSetup);
        }
        /// <summary>
        /// Anchors the chart at the top-left cell the target's active view is scrolled to, at 7200
        /// by 4320 twips (5 by 3 inches), the same size CreateChartExCommand gives.
        /// </summary>
        void SetupDrawingObjectProperties(ChartEx chart) {
            DocumentModelUnitConverter unitConverter = DocumentModel.UnitConverter;
            CellPosition topLeftCell = TargetWorksheet.ActiveView.ScrolledTopLeftCell;
            chart.AnchorType = AnchorType.TwoCell;
            chart.From = new AnchorPoint(topLeftCell.ToKey(TargetWorksheet.SheetId));
            chart.Width = unitConverter.TwipsToModelUnits(7200);
            chart.Height = unitConverter.TwipsToModelUnits(4320);
        }
    }
    public class MoveChartExToNewChartsheetCommand : MoveChartToNewChartsheetCommandBase {

        public MoveChartExToNewChartsheetCommand(ChartEx sourceChart, string newChartsheetName, IErrorHandler errorHandler)
            : base(sourceChart, newChartsheetName, errorHandler) {
        }
        protected override void SetupInnerDrawing(Chartsheet chartsheet) {
            ChartEx innerChart = new ChartEx(chartsheet, ChartEx.DefaultNamespaceTable);
            // Copying and attaching run inside one update, and finally makes EndUpdate run even if
            // the copy throws. A source that is not a ChartEx fails the cast.
            innerChart.BeginUpdate();
            try {
                ChartEx sourceChartEx = (ChartEx)SourceChart;
                innerChart.CopyFromCore(sourceChartEx);
                chartsheet.SetInnerDrawingObject(innerChart);
                CopyPrintSettings(chartsheet, sourceChartEx.PrintSettings);
            } finally {
                innerChart.EndUpdate();
            }
        }
    }
}
