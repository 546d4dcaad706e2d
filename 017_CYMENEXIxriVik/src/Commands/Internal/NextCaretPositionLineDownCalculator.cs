/*
 * Works out where the caret goes when it moves one line down, by overriding steps of a
 * downward-direction base calculator. Row and area indexes advance by one, and the next page's
 * view info is fetched only once the source row is the last on its page. When the starting cell
 * view info is set and its cell's text direction is not left-to-right top-to-bottom, several
 * overrides replace the base steps: moving down goes to a neighbouring cell, the target row is the
 * first or last of a collection, and caret X is recomputed from the target cell's direction.
 * Otherwise every override defers to the base class.
 */
using System;
using System.Linq;
using CYMENEX.Office;
using CYMENEX.IxriVik.Layout;
using CYMENEX.IxriVik.Layout.TableLayout;
using CYMENEX.IxriVik.Internal.PrintLayout;

namespace CYMENEX.IxriVik.Commands.Internal {
    public class NextCaretPositionLineDownCalculator : NextCaretPositionDownDirectionCalculator {
        /// <summary>
        /// The cell the caret starts in. Null means the caret is not in a table cell, which turns
        /// off every vertical-cell path.
        /// </summary>
        readonly TableCellViewInfo cellViewInfo;
        public NextCaretPositionLineDownCalculator(IRichEditControl control, TableCellViewInfo cellViewInfo)
            : base(control) {
            this.cellViewInfo = cellViewInfo;
        }
        #region Properties
        /// <summary>
        /// The null check comes first so that CurrentCellTextDirection, which dereferences
        /// cellViewInfo, is never evaluated without a cell.
        /// </summary>
        bool InVerticalCell { get { return cellViewInfo != null && CurrentCellTextDirection != TextDirection.LeftToRightTopToBottom; } }
        TextDirection CurrentCellTextDirection { get { return cellViewInfo.Cell.GetActualTextDirection(); } }
        #endregion
        protected internal override int GetNextLayoutRowIndexInDirection(int sourceRowIndex) {
            return sourceRowIndex + 1;
        }
        protected internal override int GetNextLayoutAreaIndexInDirection(int sourceAreaIndex) {
            return sourceAreaIndex + 1;
        }
        protected internal override bool ShouldObtainTargetPageViewInfo(int sourceRowIndex, int sourceRowCount) {
            System.Diagnostics.Debug.Assert(sourceRowIndex >= 0);
            System.Diagnostics.Debug.Assert(sourceRowIndex + 1 <= sourceRowCount);
            // True only for the last row on the page: index 4 of 5 rows gives 5 == 5, so the next
            // page must be fetched.
            return sourceRowIndex + 1 == sourceRowCount;
        }
        protected internal override PageViewInfoRow ObtainExistingTargetPageViewInfoRow(PageViewInfoRowCollection pageRows, int currentRowIndex) {
            // Index plus one is in range whenever ShouldObtainTargetPageViewInfo returned false
            // for this row.
            return pageRows[currentRowIndex + 1];
        }
        protected override Column GetTargetFloatingTableColumn(PageArea pageArea) {
            // Only the area's first floating table is used, and the result is the first column of
            // that table page's first area.
            FloatingTableBox ft = pageArea.FloatingTables.FirstOrDefault();
            if (ft == null)
                return null;
            return ft.Page.Areas.First.Columns.First;
        }
        protected override Column GetTargetColumnAmongIntersected(Column pageColumn, Column floatingTableColumn) {
            // The column that starts higher wins. On equal tops the floating table column is
            // returned.
            if (pageColumn.Bounds.Top < floatingTableColumn.Bounds.Top)
                return pageColumn;
            return floatingTableColumn;
        }
        protected internal override TableCellViewInfo GetTargetCellViewInfoFromNextTableRow(TableCellViewInfo cell, int x) {
            if (!InVerticalCell)
                return base.GetTargetCellViewInfoFromNextTableRow(cell, x);
            // In a top-to-bottom right-to-left cell, down moves to the previous cell. In any other
            // vertical direction it moves to the next cell.
            if (cell.Cell.GetActualTextDirection() == TextDirection.TopToBottomRightToLeft)
                return cell.GetPreviousCell();
            return cell.GetNextCell();
        }
        protected internal override Row GetTargetLayoutRowCore(RowCollection rows) {
            if (!InVerticalCell)
                return base.GetTargetLayoutRowCore(rows);
            if (CurrentCellTextDirection == TextDirection.BottomToTopLeftToRight)
                return GetRowInLeftCell(rows);
            return GetRowInRightCell(rows);
        }
        /// <summary>
        /// Tries the last row first, despite the local's name, and uses the first row if the last
        /// belongs to a cell in another table row.
        /// </summary>
        Row GetRowInLeftCell(RowCollection rows) {
            Row first = rows.Last;
            TableCellViewInfo tableCellViewInfo = first.GetCellViewInfo();
            if (tableCellViewInfo != null && tableCellViewInfo.Cell.RowIndex != cellViewInfo.Cell.RowIndex)
                return rows.First;
            return first;
        }
        /// <summary>
        /// Mirror of GetRowInLeftCell: tries the first row and falls back to the last.
        /// </summary>
        Row GetRowInRightCell(RowCollection rows) {
            Row first = rows.First;
            TableCellViewInfo tableCellViewInfo = first.GetCellViewInfo();
            if (tableCellViewInfo != null && tableCellViewInfo.Cell.RowIndex != cellViewInfo.Cell.RowIndex)
                return rows.Last;
            return first;
        }
        protected internal override Row MoveFromInnerIntoOuterTable(TableCellViewInfo innerSourceCellViewInfo, Column column, TableCellViewInfo innerFirstCellInTableRow, int caretX) {
            if (!InVerticalCell)
                return base.MoveFromInnerIntoOuterTable(innerSourceCellViewInfo, column, innerFirstCellInTableRow, caretX);
            // For example, a last row index of 7 gives 8, and 9 when the cell is not first in its
            // table row.
            int rowIndex = innerSourceCellViewInfo.GetLastRowIndex() + 1;
            if (!innerSourceCellViewInfo.Cell.IsFirstCellInRow)
                rowIndex++;
            return column.Rows[rowIndex];
        }
        protected override CharacterBox GetTargetCharacter(Row row, int caretX) {
            if (!InVerticalCell)
                return base.GetTargetCharacter(row, caretX);
            TableCellViewInfo info = row.GetCellViewInfo();
            // A row outside any table gets caret X 0.
            if (info == null) {
                caretX = 0;
                return base.GetTargetCharacter(row, caretX);
            }
            // When the target row is in the starting cell, the caret X is kept unchanged.
            if (info.Equals(cellViewInfo))
                return base.GetTargetCharacter(row, caretX);
            TextDirection infoDirection = info.Cell.GetActualTextDirection();
            if (infoDirection != CurrentCellTextDirection) {
                if (infoDirection != TextDirection.LeftToRightTopToBottom) {
                    // A vertical target with another direction puts the caret at the row's right
                    // edge.
                    caretX = row.Bounds.Right;
                    return base.GetTargetCharacter(row, caretX);
                } else {
                    // For a horizontal target, the right edge is used when starting top-to-bottom
                    // right-to-left, and 0 otherwise.
                    if (CurrentCellTextDirection == TextDirection.TopToBottomRightToLeft)
                        caretX = row.Bounds.Right;
                    else
                        caretX = 0;
                    return base.GetTargetCharacter(row, caretX);
                }
            } else {
                if (CurrentCellTextDirection != TextDirection.BottomToTopLeftToRight) {
                    // Same direction: X shifts left by the target width, so 300 with width 120
                    // becomes 180.
                    caretX -= info.Width;
                    return base.GetTargetCharacter(row, caretX);
                } else {
                    // Bottom-to-top: a target in another table row resets X to 0, otherwise X
                    // shifts right by the source cell's width.
                    if (info.Cell.RowIndex != cellViewInfo.Cell.RowIndex)
                        caretX = 0;
                    else
                        caretX += cellViewInfo.Width;
                    return base.GetTargetCharacter(row, caretX);
                }
            }
        }
        protected internal override Row GetTargetLayoutRowObtainTargetPageViewInfoCore(PageViewInfo pageViewInfo, ref int caretX, Page page, int areaIndexInPage, Column column, int rowIndexInColumn, TableCellViewInfo sourceCellViewInfo) {
            if (!InVerticalCell)
                return base.GetTargetLayoutRowObtainTargetPageViewInfoCore(pageViewInfo, ref caretX, page, areaIndexInPage, column, rowIndexInColumn, sourceCellViewInfo);
            // Vertical cells skip the base logic. caretX is passed on by value, so the caller's
            // ref value is left unchanged.
            return ObtainTargetLayoutRow(rowIndexInColumn, caretX, column, sourceCellViewInfo);
        }
    }
}
