/*
 * Reports workbook and sheet lock state. For a locked sheet, it also lists the cells in a page's
 * visible grid that can still be edited. The list is built by asking ProtectionResolver about
 * every cell between the page's first and last grid column and row.
 */
using System.Collections.Generic;
using CYMENEX.Web.ASPxSpreadsheet.Internal.JSONTypes;
using CYMENEX.SyvoRia.Layout;
using CYMENEX.SyvoRia.Model;
using CYMENEX.Web.Internal;
namespace CYMENEX.Web.ASPxSpreadsheet.Internal {
    public static class TileCellProtectionHelper {
        public static bool IsWorkbookLocked(DocumentModel Workbook) {
            return Workbook.Properties.Protection.IsLocked;
        }
        public static bool IsSheetLocked(Page page) {
            return IsSheetLocked(page.DocumentLayout.DocumentModel.ActiveSheet);
        }
        public static bool IsSheetLocked(Worksheet sheet) {
            return sheet.Properties.Protection.SheetLocked;
        }
        public static object GetUnlockedCellPositionList(Page page, TilePosition tilePosition) {
            // An unlocked sheet returns null without scanning, and so does a locked sheet with no
            // editable cell.
            if (!IsSheetLocked(page))
                return null;
            List<CellPositionJSON> cellPositions = new List<CellPositionJSON>();
            int colStart = page.GridColumns.ActualFirst.ModelIndex;
            int colEnd = page.GridColumns.ActualLast.ModelIndex;
            int rowStart = page.GridRows.ActualFirst.ModelIndex;
            int rowEnd = page.GridRows.ActualLast.ModelIndex;
            // Columns form the outer loop, so the positions come out column by column. The cost is
            // columns times rows; for example, 10 columns by 40 rows means 400 checks.
            for (int column = colStart; column <= colEnd; column++)
                for (int row = rowStart; row <= rowEnd; row++) {
                    if (ProtectionResolver.CanEditActiveSheetCellContent(page, column, row))
                        cellPositions.Add(new CellPositionJSON(column, row));
                }
            if (cellPositions.Count == 0)
                return null;
            HtmlConvertor.ToJSON(cellPositions);
            return cellPositions;
        }
    }
}
