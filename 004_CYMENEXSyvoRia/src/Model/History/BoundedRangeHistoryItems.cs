/*
 * Undo and redo records for changes to a bounded range: row visibility, moves, cut operations and
 * row insertion or removal. Each item keeps the range and the change parameters, and applies the
 * change on redo and its inverse on undo by calling back into IBoundedRange. The two cut items
 * extend the moved item and reuse its offsets through its public properties. All of them report
 * the range as their target object.
 */
namespace CYMENEX.SyvoRia.Model.History {

    #region BoundedRangeRowVisibilityChangedHistoryItem

    /// <summary>
    /// Row visibility toggle over startIndex..endIndex. Undo passes the inverted flag, so hiding
    /// rows 3..5 (hide = true) is undone by showing them again. The fourth argument is false on
    /// redo and true on undo, so the range can tell the two directions apart.
    /// </summary>
    public class BoundedRangeRowVisibilityChangedHistoryItem : SpreadsheetHistoryItem {
        readonly IBoundedRange boundedRange;
        readonly int startIndex;
        readonly int endIndex;
        readonly bool hide;
        public BoundedRangeRowVisibilityChangedHistoryItem(Worksheet worksheet, IBoundedRange boundedRange, int startIndex, int endIndex, bool hide)
            : base(worksheet) {
            this.boundedRange = boundedRange;
            this.startIndex = startIndex;
            this.endIndex = endIndex;
            this.hide = hide;
        }
        protected override void RedoCore() {
            boundedRange.OnRowsVisibilityChanged(startIndex, endIndex, hide, false);
        }
        protected override void UndoCore() {
            boundedRange.OnRowsVisibilityChanged(startIndex, endIndex, !hide, true);
        }
        public override object GetTargetObject() {
            return boundedRange;
        }
    }
    #endregion

    #region BoundedRangeMovedHistoryItem

    /// <summary>
    /// A move by a column and row offset. Undo applies the negated offsets, so a move of (2, -3) is
    /// undone by moving (-2, 3).
    /// </summary>
    public class BoundedRangeMovedHistoryItem : SpreadsheetHistoryItem {
        readonly IBoundedRange boundedRange;
        readonly int columnOffset;
        readonly int rowOffset;
        public BoundedRangeMovedHistoryItem(Worksheet worksheet, IBoundedRange boundedRange, int columnOffset, int rowOffset)
            : base(worksheet) {
            this.boundedRange = boundedRange;
            this.columnOffset = columnOffset;
            this.rowOffset = rowOffset;
        }
        /// <summary>
        /// These properties let the cut subclasses reuse the stored range and offsets, because the
        /// fields are private.
        /// </summary>
        public IBoundedRange BoundedRange { get { return boundedRange; } }
        public int ColumnOffset { get { return columnOffset; } }
        public int RowOffset { get { return rowOffset; } }
        protected override void UndoCore() {
            boundedRange.OnRangeMoved(-columnOffset, -rowOffset);
        }
        protected override void RedoCore() {
            boundedRange.OnRangeMoved(columnOffset, rowOffset);
        }
        public override object GetTargetObject() {
            return boundedRange;
        }
    }
    #endregion

    #region BoundedRangeBeforeCutRangeOperationHistoryItem
    /// <summary>
    /// Redo moves the range and then resets it with true. Undo does not move the range back; it
    /// only calls Reset(false).
    /// </summary>
    public class BoundedRangeBeforeCutRangeOperationHistoryItem : BoundedRangeMovedHistoryItem {
        public BoundedRangeBeforeCutRangeOperationHistoryItem(Worksheet worksheet, IBoundedRange boundedRange, int columnOffset, int rowOffset)
            : base(worksheet, boundedRange, columnOffset, rowOffset) {
        }
        protected override void UndoCore() {
            BoundedRange.Reset(false);
        }
        protected override void RedoCore() {
            BoundedRange.OnRangeMoved(ColumnOffset, RowOffset);
            BoundedRange.Reset(true);
        }
    }
    #endregion

    #region BoundedRangeAfterCutRangeOperationHistoryItem
    /// <summary>
    /// Mirrors the before-cut item. Undo moves the range back by the negated offsets and then
    /// resets with true. Redo only calls Reset(false).
    /// </summary>
    public class BoundedRangeAfterCutRangeOperationHistoryItem : BoundedRangeMovedHistoryItem {
        public BoundedRangeAfterCutRangeOperationHistoryItem(Worksheet worksheet, IBoundedRange boundedRange, int columnOffset, int rowOffset)
            : base(worksheet, boundedRange, columnOffset, rowOffset) {
        }

        protected override void UndoCore() {
            BoundedRange.OnRangeMoved(-ColumnOffset, -RowOffset);
            BoundedRange.Reset(true);
        }
        protected override void RedoCore() {
            BoundedRange.Reset(false);
        }
    }
    #endregion

    #region BoundedRangeRowsInsertedHistoryItem
    /// <summary>
    /// Undo removes the same block that redo inserts, with the same start row, count and isSpecial
    /// flag. Inserting 4 rows at row 10 is undone by removing rows 10..13.
    /// </summary>
    public class BoundedRangeRowsInsertedHistoryItem : SpreadsheetHistoryItem {
        readonly IBoundedRange boundedRange;
        readonly int startRowIndex;
        readonly int count;
        readonly bool isSpecial;

        public BoundedRangeRowsInsertedHistoryItem(Worksheet worksheet, IBoundedRange boundedRange, int startRowIndex, int count, bool isSpecial)
            : base(worksheet) {
            this.boundedRange = boundedRange;
            this.startRowIndex = startRowIndex;
            this.count = count;
            this.isSpecial = isSpecial;
        }
        protected override void UndoCore() {
            boundedRange.OnRowsRemoving(startRowIndex, count, isSpecial);
        }
        protected override void RedoCore() {
            boundedRange.OnRowsInserting(startRowIndex, count, isSpecial);
        }
        public override object GetTargetObject() {
            return boundedRange;
        }
    }

    #endregion

    #region BoundedRangeRowsRemovedHistoryItem
    /// <summary>
    /// The inverse of the inserted item, except that isSpecial is always passed as false in both
    /// directions.
    /// </summary>
    public class BoundedRangeRowsRemovedHistoryItem : SpreadsheetHistoryItem {
        readonly IBoundedRange boundedRange;
        readonly int startRowIndex;
        readonly int count;
        public BoundedRangeRowsRemovedHistoryItem(Worksheet worksheet, IBoundedRange boundedRange, int startRowIndex, int count)
            : base(worksheet) {
            this.boundedRange = boundedRange;
            this.startRowIndex = startRowIndex;
            this.count = count;
        }
        protected override void UndoCore() {
            boundedRange.OnRowsInserting(startRowIndex, count, false);
        }
        protected override void RedoCore() {
            boundedRange.OnRowsRemoving(startRowIndex, count, false);
        }
        public override object GetTargetObject() {
            return boundedRange;
        }
    }
    #endregion
}
