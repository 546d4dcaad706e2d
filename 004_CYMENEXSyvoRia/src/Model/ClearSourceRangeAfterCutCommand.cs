/*
 * Clears a cut source range while respecting sheet protection. Every column goes into the map with
 * its own format index, or -1 when it has no style. A cell is cleared unless the sheet is
 * protected and the cell is unlocked. Such an unlocked cell instead gets the row's format, or else
 * the column's, with locking switched off.
 */
using System.Collections.Generic;

namespace CYMENEX.SyvoRia.Model {
    public class ClearSourceRangeAfterCutCommand : ClearAllCommand {

        public ClearSourceRangeAfterCutCommand(Worksheet sheet, CellRangeBase range, IErrorHandler errorHandler) : base(sheet, range, errorHandler) {
        }

        public ClearSourceRangeAfterCutCommand(Worksheet sheet, CellRangeBase range, IErrorHandler errorHandler, bool clearAutoFilter, bool removeIntersectedHyperlinks, bool deleteCellsAfterPaste) : base(sheet, range, errorHandler, clearAutoFilter, removeIntersectedHyperlinks, deleteCellsAfterPaste, false) {
        }

        protected override int GetColumnFormat(Column column) {
            // -1 passes the base class's below -1 filter, so no column is skipped here.
            return column != null && column.ApplyStyle ? column.FormatIndex : -1;
        }
        protected override void ClearCell(ICell cell, Row row, int columnIndex, Dictionary<int, int> columns) {
            if (!Worksheet.IsProtected || cell.FormatInfo.ActualProtection.Locked)
                ClearCellCore(row, columnIndex);
            else {
                if (row.ApplyStyle)
                    ApplyFormat(cell, row.FormatIndex);
                else {
                    // The key is present because ClearCells put every column of the area into the
                    // map. A value of -1 means the column has no style, so the cell's format is
                    // kept.
                    var columnFormatIndex = columns[columnIndex];
                    if (columnFormatIndex >= 0)
                        ApplyFormat(cell, columnFormatIndex);
                }
            }
        }
        void ApplyFormat(ICell cell, int formatIndex) {
            // A locked format is cloned with Locked cleared, and the cache index of that clone is
            // applied instead.
            var currentCellFormat = DocumentModel.Cache.CellFormatCache[formatIndex];
            if (currentCellFormat.Protection.Locked) {
                currentCellFormat = currentCellFormat.Clone();
                currentCellFormat.Protection.Locked = false;
                formatIndex = DocumentModel.Cache.CellFormatCache.GetItemIndex(currentCellFormat);
            }
            cell.ApplyFormatIndex(formatIndex);
        }
    }
}
