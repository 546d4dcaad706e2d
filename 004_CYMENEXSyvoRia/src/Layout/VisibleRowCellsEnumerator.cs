using System;
using System.Collections.Generic;

using Column = CYMENEX.SyvoRia.Model.Column;
using ICell = CYMENEX.SyvoRia.Model.ICell;
using ICellCollection = CYMENEX.SyvoRia.Model.ICellCollectionGeneric<CYMENEX.SyvoRia.Model.ICell>;
using Row = CYMENEX.SyvoRia.Model.Row;

namespace CYMENEX.SyvoRia.Layout {
    /// <summary>
    /// Yields a row's existing cells in the range from left to right, skipping cells that are not
    /// visible unless they lie in a visibly formatted column or the row has a custom format. Cells
    /// in hidden columns are also skipped.
    /// </summary>
    public class VisibleRowCellsEnumerator : IEnumerator<ICell> {
        readonly IEnumerator<ICell> rowCells;
        readonly HiddenColumnsEnumerator hiddenColumns;
        readonly VisibleColumnsEnumerator visibleColumns;
        Column currentHiddenColumn;
        Column currentVisibleColumn;
        /// <summary>
        /// These flags also record whether each source is exhausted: false means no more items, so
        /// the matching current column is stale.
        /// </summary>
        bool shouldMoveRowCells;
        bool shouldMoveHiddenColumn;
        bool shouldMoveVisibleColumn;

        public VisibleRowCellsEnumerator(Row row, int left, int right) {
            this.rowCells = ((ICellCollection)row.Cells).GetExistingCellsEnumerator(left, right);
            this.hiddenColumns = new HiddenColumnsEnumerator(row.Sheet.Columns, left, right);
            this.visibleColumns = new VisibleColumnsEnumerator(row.Sheet.Columns, left, right);
            this.shouldMoveRowCells = true;
            this.shouldMoveHiddenColumn = true;
            this.shouldMoveVisibleColumn = true;
        }
        public bool HasCustomRowFormat { get; set; }

        #region IEnumerator<ICell> Members
        public ICell Current { get; set; }
        #endregion
        #region IEnumerator Members
        object System.Collections.IEnumerator.Current { get { return Current; } }
        #endregion
        bool ChangeHiddenColumn() {
            this.shouldMoveHiddenColumn = hiddenColumns.MoveNext();
            if (!shouldMoveHiddenColumn)
                return false;
            this.currentHiddenColumn = hiddenColumns.Current;
            return true;
        }
        bool ChangeVisibleColumn() {
            this.shouldMoveVisibleColumn = visibleColumns.MoveNext();
            if (!shouldMoveVisibleColumn)
                return false;
            this.currentVisibleColumn = visibleColumns.Current;
            return true;
        }
        bool ChangeCurrentCell() {
            this.shouldMoveRowCells = rowCells.MoveNext();
            if (shouldMoveRowCells) {
                this.Current = rowCells.Current;
                return true;
            }
            else {
                this.Current = null;
                return false;
            }
        }
        bool MoveNextWithoutHiddenColumns() {
            // With no hidden columns, a non-visible cell is kept only for a custom row format or a
            // visibly formatted column.
            while (!Current.IsVisible()) {
                if (HasCustomRowFormat)
                    return true;
                if (CheckVisibleColumnByCellColumn(Current.ColumnIndex))
                    return true;
                if (!ChangeCurrentCell())
                    return false;
            }
            return true;
        }

        bool CheckVisibleColumnByCellColumn(int cellColumnIndex) {
            if (!shouldMoveVisibleColumn)
                return false;
            // The visible-column cursor only moves forward, which relies on cells arriving in
            // ascending column order.
            while (cellColumnIndex > currentVisibleColumn.EndIndex && ChangeVisibleColumn()) { }
            // If the visible columns run out, the method returns true, so the cell is kept.
            return !shouldMoveVisibleColumn || CheckEntireColumn(cellColumnIndex, currentVisibleColumn);
        }

        bool CheckEntireColumn(int cellColumnIndex, Column column) {
            return cellColumnIndex >= column.StartIndex && cellColumnIndex <= column.EndIndex;
        }

        void SkipHiddenColumns(int endColumnIndex) {
            while (endColumnIndex > currentHiddenColumn.EndIndex && ChangeHiddenColumn()) { }
        }

        bool CheckVisibleCurrentCellPosition(int cellColumnIndex) {
            // A cell is outside hidden columns when none remain or when it lies left of the next
            // hidden column.
            return !shouldMoveHiddenColumn || cellColumnIndex < currentHiddenColumn.StartIndex;
        }
        bool MoveNextWithHiddenColumns() {
            while (true) {
                while (!Current.IsVisible()) {
                    int cellColumnIndex = Current.ColumnIndex;
                    if (CheckVisibleColumnByCellColumn(cellColumnIndex))
                        return true;
                    if (CheckVisibleCurrentCellPosition(cellColumnIndex)) {
                        if (!ChangeCurrentCell())
                            return false;
                        continue;
                    }
                    // A cell inside the current hidden column is dropped. After that, the hidden
                    // cursor catches up to the next cell's column.
                    if (CheckEntireColumn(cellColumnIndex, currentHiddenColumn)) {
                        if (!ChangeCurrentCell())
                            return false;
                    }
                    SkipHiddenColumns(Current.ColumnIndex);
                }
                // Visible cells are still filtered by hidden columns. The outer loop repeats until
                // a cell passes both tests.
                int visibleCellColumnIndex = Current.ColumnIndex;
                if (CheckVisibleCurrentCellPosition(visibleCellColumnIndex))
                    return true;
                if (CheckEntireColumn(visibleCellColumnIndex, currentHiddenColumn)) {
                    if (!ChangeCurrentCell())
                        return false;
                }
                SkipHiddenColumns(Current.ColumnIndex);
            }
        }
        bool MoveNextCore() {
            return shouldMoveHiddenColumn ? MoveNextWithHiddenColumns() : MoveNextWithoutHiddenColumns();
        }
        void InitCurrentHiddenColumn() {
            this.shouldMoveHiddenColumn = hiddenColumns.MoveNext();
            if (shouldMoveHiddenColumn)
                this.currentHiddenColumn = hiddenColumns.Current;
        }
        void InitCurrentVisibleColumn() {
            this.shouldMoveVisibleColumn = visibleColumns.MoveNext();
            if (shouldMoveVisibleColumn)
                this.currentVisibleColumn = visibleColumns.Current;
        }
        public bool MoveNext() {
            // On the first call, the visible cursor is started before the first cell so that
            // column checks have a column to compare against. The hidden cursor is started after
            // the first cell.
            if (Current == null) {
                InitCurrentVisibleColumn();
                if (!ChangeCurrentCell())
                    return false;
                InitCurrentHiddenColumn();
                return MoveNextCore();
            }
            if (!ChangeCurrentCell())
                return false;
            return MoveNextCore();
        }

        #region IDisposable Members
        public void Dispose() {
            rowCells.Dispose();
            hiddenColumns.Dispose();
            visibleColumns.Dispose();
        }
        #endregion
        public void Reset() {
            rowCells.Reset();
            hiddenColumns.Reset();
            visibleColumns.Reset();
            this.Current = null;
            this.currentHiddenColumn = null;
            this.currentVisibleColumn = null;
            this.shouldMoveHiddenColumn = true;
            this.shouldMoveVisibleColumn = true;
            this.shouldMoveRowCells = true;
        }
    }
}
