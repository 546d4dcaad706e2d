/*
 * Draws a chartsheet's drawing box into the PDF, wrapped in an accessible figure tagged "Chart" so
 * tagged output gets a structure element for it. ExportPageContent ignores its page argument and
 * draws whatever drawing box the layout holds. Black-and-white mode comes from the chartsheet's
 * print setup, and the unit converter is taken from the font cache when the exporter is built.
 */
using CYMENEX.Drawing;
using CYMENEX.Office.Drawing;
using CYMENEX.Office.Layout;
using CYMENEX.SyvoRia.TileLayout.Print;
using System.Drawing;

namespace CYMENEX.SyvoRia.Export.Pdf
{
    public class PdfChartsheetExporter : IPdfSheetExporter
    {
        readonly ChartsheetLayout chartsheetLayout;
        readonly DocumentLayoutUnitConverter layoutUnitConverter;
        readonly PdfSpreadsheetGraphics graphics;

        public PdfChartsheetExporter(ChartsheetLayout chartsheetLayout, PdfSpreadsheetGraphics graphics, FontCache fontCache)
        {
            this.chartsheetLayout = chartsheetLayout;
            this.graphics = graphics;
            this.layoutUnitConverter = fontCache.UnitConverter;
        }

        public PdfSpreadsheetGraphics Graphics => graphics;

        public bool BlackAndWhiteMode =>
            chartsheetLayout.Chartsheet.Properties.PrintSetup.BlackAndWhite;
        public DocumentLayoutUnitConverter LayoutUnitConverter =>
            layoutUnitConverter;

        public void ExportPageContent(Page page)
        {
            ExportPage();
        }

        void ExportPage()
        {
            // The as cast turns a null box or any other box type into an early return, so nothing
            // is drawn or tagged.
            var drawingBox = chartsheetLayout.DrawingBox as DrawingBox;
            if (drawingBox == null) return;
            var painter = new PrintDrawingPainter(chartsheetLayout.Chartsheet.Workbook, Graphics);
            var imageAccessibleObject = new SpreadsheetImageAccessibleObject(
                drawingBox.DrawingDescription,
                drawingBox.Bounds,
                "Chart");
            // Begin and End must enclose the painter call so the drawn content is marked as part
            // of this figure; the drawing description becomes its alternate text.
            graphics.BeginAccessibleObject(imageAccessibleObject);
            painter.Draw(drawingBox);
            graphics.EndAccessibleObject(imageAccessibleObject);
        }
    }
}
