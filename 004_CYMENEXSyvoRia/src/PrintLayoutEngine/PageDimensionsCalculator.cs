/*
 * Computes page geometry in layout units for a sheet. CalculateActualPageSize converts the print
 * setup's paper size from twips and swaps the sides for landscape. CalculatePageClientBounds then
 * subtracts the sheet margins from such a size to get the printable rectangle.
 */
#region Using Directives

using System.Drawing;
using CYMENEX.Office;
using CYMENEX.Office.Utils;
using CYMENEX.SyvoRia.Model;

#endregion

namespace CYMENEX.SyvoRia.PrintLayoutEngine {
    public static class PageDimensionsCalculator {
        public static Rectangle CalculatePageClientBounds(InternalSheetBase sheet, Size actualPageSize) {
            Margins margins = sheet.Properties.Margins;
            DocumentModelUnitToLayoutUnitConverter conv = sheet.Workbook.ToDocumentLayoutUnitConverter;

            int left = margins.Left;
            int top = margins.Top;
            Point pageMarginsTopLeft = new Point(conv.ToLayoutUnits(left), conv.ToLayoutUnits(top));

            // Margins are in document model units, so left and right are summed before conversion.
            // The width shrinks by both margins, while the origin moves only by the left one.
            int width = actualPageSize.Width - conv.ToLayoutUnits(left + margins.Right);
            int height = actualPageSize.Height - conv.ToLayoutUnits((top + margins.Bottom));
            Size pageMarginsSize = new Size(width, height);

            return new Rectangle(pageMarginsTopLeft, pageMarginsSize);
        }
        public static Size CalculateActualPageSize(InternalSheetBase sheet) {
            PrintSetupBase printSetup = sheet.Properties.PrintSetup;
            Size pageSize = PaperSizeCalculator.CalculatePaperSize(printSetup.PaperKind);
            CYMENEX.Office.Layout.DocumentLayoutUnitConverter layoutUnitConverter = sheet.Workbook.LayoutUnitConverter;
            pageSize = new Size(layoutUnitConverter.TwipsToLayoutUnits(pageSize.Width), layoutUnitConverter.TwipsToLayoutUnits(pageSize.Height));
            // Landscape swaps the sides, so a 1000 by 1400 page becomes 1400 by 1000.
            if (printSetup.Orientation == ModelPageOrientation.Landscape) {
                int w = pageSize.Width;
                pageSize.Width = pageSize.Height;
                pageSize.Height = w;
            }
            return pageSize;
        }
    } 
}
