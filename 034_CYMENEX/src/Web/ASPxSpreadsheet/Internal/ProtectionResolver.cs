/*
 * Answers protection questions about a worksheet for the web spreadsheet. Each check reads the
 * sheet's protection flags. An action is allowed when the sheet is unlocked, or when that action's
 * own lock is off. Cell-content checks defer to the worksheet itself and pass it a shared static
 * switch.
 */
using CYMENEX.SyvoRia;
using CYMENEX.SyvoRia.Layout;
using CYMENEX.SyvoRia.Model;
namespace CYMENEX.Web.ASPxSpreadsheet.Internal {
    public static class ProtectionResolver {
        /// <summary>
        /// Static and writable, so one value is shared by every caller in the process; it is
        /// forwarded to each cell-content check made through CanEditCellContent.
        /// </summary>
        public static bool IsCheckAccessRightsSupported = false;
        public static bool SheetLocked(Worksheet worksheet) {
            return worksheet.Properties.Protection.SheetLocked;
        }
        public static bool CanEditCellContent(Worksheet worksheet, CellPosition CellPosition) {
            // Any non-null result from the worksheet means the edit is refused.
            return worksheet.CanEditCellContent(CellPosition, ProtectionResolver.IsCheckAccessRightsSupported) == null;
        }
        public static bool CanEditActiveSheetCellContent(Page page, int colIndex, int rowIndex) {
            return CanEditCellContent(page.DocumentLayout.DocumentModel.ActiveSheet, new CellPosition(colIndex, rowIndex));
        }
        public static bool IsResizingAvailable(Worksheet worksheet, bool isColumn) {
            // Example: a locked sheet with FormatColumnsLocked false still allows column resizing,
            // while row resizing follows FormatRowsLocked.
            return (!SheetLocked(worksheet)) || (!(isColumn ? worksheet.Properties.Protection.FormatColumnsLocked : worksheet.Properties.Protection.FormatRowsLocked));
        }
        public static bool CanEditObjects(Worksheet worksheet) {
            return !worksheet.Properties.Protection.SheetLocked || !worksheet.Properties.Protection.ObjectsLocked;
        }
        public static bool CanUsePivotTableAndPivotChart(Worksheet worksheet) {
            return !worksheet.Properties.Protection.SheetLocked || !worksheet.Properties.Protection.PivotTablesLocked;
        }
    }
}
