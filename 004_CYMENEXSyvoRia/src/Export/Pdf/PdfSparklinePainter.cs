/*
 * Paints sparklines for PDF export, wrapping each one in an accessible figure tagged "Diagram"
 * whose alternate text names the sparkline type. The base painter calls ExportSparkline with the
 * cell bounds, and the actual drawing runs through ExportSparklineCore between the begin and end
 * calls.
 */
using CYMENEX.Drawing.Internal.Fonts;
using CYMENEX.Office.Layout;
using CYMENEX.SyvoRia.Model;
using CYMENEX.SyvoRia.Services;
using System.Drawing;

namespace CYMENEX.SyvoRia.Export.Pdf
{
    public class PdfSparklinePainter : PrintSparklinePainter
    {
        public PdfSparklinePainter(ISparklineImageService service, IExportGraphics graphics,  DocumentLayoutUnitConverter layoutUnitConverter)
            : base(service, graphics, layoutUnitConverter)
        {

        }

        protected override void ExportSparkline(SparklineGroup group, ModelSparkline sparkline, Rectangle cellBounds)
        {
            string altText = GetSparklineAltText(group.Type);
            var imageAccessibleObject = new SpreadsheetImageAccessibleObject(
                altText,
                cellBounds,
                "Diagram"
            );
            (Graphics as PdfSpreadsheetGraphics).BeginAccessibleObject(imageAccessibleObject);
            // Drawing must stay between Begin and End so the sparkline's content belongs to the
            // figure just opened.
            ExportSparklineCore(group, sparkline, cellBounds);
            (Graphics as PdfSpreadsheetGraphics).EndAccessibleObject(imageAccessibleObject);
        }

        /// <summary>
        /// Maps the group type to alternate text; Stacked is described as a percentage sparkline.
        /// </summary>
        private string GetSparklineAltText(SparklineGroupType type)
        {
            switch (type)
            {
                case SparklineGroupType.Line:
                    return "Line Sparkline";
                case SparklineGroupType.Column:
                    return "Column Sparkline";
                case SparklineGroupType.Stacked:
                    return "Percentage Sparkline";
                default:
                    // Any other type gives an empty string, and BeginFigure then sets no alternate
                    // description.
                    return string.Empty;
            }
        }
    }
}
