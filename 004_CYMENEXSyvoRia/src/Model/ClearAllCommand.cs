/*
 * Clears the cells of each area in a range, skipping columns that carry their own style and, in
 * the base per-cell step, rows that carry formatting. Derived commands change both rules by
 * overriding the column-format lookup and the per-cell step. Pasting the empty range runs the copy
 * operation with row-height and column-width copying turned off.
 */
using System.Collections.Generic;
using CYMENEX.SyvoRia.Model.CopyOperation;

namespace CYMENEX.SyvoRia.Model {
    using System.Collections.Generic;

    public class ClearAllCommand : ClearAllNoChecksCommand {
        public ClearAllCommand(Worksheet sheet, CellRangeBase range, IErrorHandler errorHandler) : base(sheet, range, errorHandler) {
        }

        public ClearAllCommand(Worksheet sheet, CellRangeBase range, IErrorHandler errorHandler, bool clearAutoFilter, bool removeIntersectedHyperlinks, bool deleteCellsAfterPaste, bool suppressPivotTableRemoving) : base(sheet, range, errorHandler, clearAutoFilter, removeIntersectedHyperlinks, deleteCellsAfterPaste, suppressPivotTableRemoving) {
        }

        protected override void PasteEmptyRange(RangeCopyOperation copyOperation) {
            copyOperation.ShouldCopyRowHeightClearAll = false;
            copyOperation.ShouldCopyColumnWidthClearAll = false;
            copyOperation.Execute();
        }

        protected override void ClearCells(CellRangeBase range) {
            // Each area is handled on its own. A map from column index to format code is built
            // first, then only existing rows and existing cells in the mapped columns are visited,
            // so no empty cells are created.
            foreach (CellRange area in range.GetAreasEnumerable()) {
                var columns = new Dictionary<int, int>();
                for (int col = area.LeftColumnIndex; col <= area.RightColumnIndex; col++) {
                    var column = Worksheet.Columns.TryGetColumn(col);
                    var format = GetColumnFormat(column);
                    // A code below -1 drops the column. In this class a styled column yields -2
                    // and is skipped, while a missing or unstyled column yields 0 and is kept.
                    if (format < -1)
                        continue;
                    columns.Add(col, format);
                }
                for (int row = area.TopRowIndex; row <= area.BottomRowIndex; row++) {
                    var currentRow = Worksheet.Rows.TryGetRow(row);
                    if (currentRow == null) {
                        continue;
                    }
                    foreach (var columnIndex in columns.Keys) {
                        var currentCell = currentRow.Cells.TryGetCell(columnIndex);
                        if (currentCell == null)
                            continue;
                        ClearCell(currentCell, currentRow, columnIndex, columns);
                    }
                }
                // Runs after the area's cells are cleared, so rows left with no content can be
                // found across the area's row span.
                Worksheet.Rows.CheckForEmptyRows(area.TopRowIndex, area.BottomRowIndex);
            }
        }
        protected virtual int GetColumnFormat(Column column) {
            // 0 keeps the column in the map and -2 removes it.
            return column == null || !column.ApplyStyle ? 0 : -2;
        }
        protected virtual void ClearCell(ICell cell, Row row, int columnIndex, Dictionary<int, int> columns) {
            // Cells in a formatted row are left alone, so the row's formatting stays on them.
            if (!row.HasFormatting)
                ClearCellCore(row, columnIndex);
        }
    }
}
