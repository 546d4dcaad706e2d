/*
 * Builds grid builder contexts for a worksheet's columns or rows. It takes widths or heights,
 * respectively, from the heading size and the page client bounds. The usable page size is the
 * client size minus the heading size.
 */
#region Using Directives

using System.Drawing;
using CYMENEX.SyvoRia.Model;
using CYMENEX.Utils;

#endregion

namespace CYMENEX.SyvoRia.PrintLayoutEngine {
    public static class PageSetGridBuilderContextFactory {

        #region Methods
        public static PageSetGridBuilderContext CreateForColumnGrid(Worksheet sheet, Size headingSize, Rectangle pageClientBounds, RepeatedAreaPageModelInterval repeatedArea) {
            Guard.ArgumentNotNull(sheet, "sheet");

            PrintSetup printSetup = sheet.PrintSetup;
            // Fit-to-page with a positive page count across drops manual column breaks. With
            // FitToWidth 0, they still apply.
            return CreateCore(sheet.ColumnBreaks, headingSize.Width, pageClientBounds.Width, printSetup.FitToPage && printSetup.FitToWidth > 0, repeatedArea.Column);
        }
        public static PageSetGridBuilderContext CreateForRowGrid(Worksheet sheet, Size headingSize, Rectangle pageClientBounds, RepeatedAreaPageModelInterval repeatedArea) {
            Guard.ArgumentNotNull(sheet, "sheet");

            PrintSetup printSetup = sheet.PrintSetup;
            return CreateCore(sheet.RowBreaks, headingSize.Height, pageClientBounds.Height, printSetup.FitToPage && printSetup.FitToHeight > 0, repeatedArea.Row);
        }
        static PageSetGridBuilderContext CreateCore(PageBreakCollection breaks, int headingSize, int pageClientSize, bool fitToPage, PageModelInterval repeatedArea) {
            // For example, a client width of 900 and a heading width of 40 leave 860 per page. A
            // negative result is rejected by the non-negative guards.
            int pageSize = pageClientSize - headingSize;
            IPageBreaksChecker checker = CreatePageBreaksChecker(breaks, fitToPage, pageSize);
            PageSetGridBuilderContext context = new PageSetGridBuilderContext(checker, pageSize);
            context.RepeatedArea = repeatedArea;
            return context;
        }
        static IPageBreaksChecker CreatePageBreaksChecker(PageBreakCollection breaks, bool fitToPage, int pageSize) {
            if (fitToPage)
                return new AutoPageBreaksChecker(pageSize);
            return new ManualAndAutoPageBreaksChecker(breaks, pageSize);
        }
        #endregion
    }
}
