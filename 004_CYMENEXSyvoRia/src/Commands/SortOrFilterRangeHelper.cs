/*
 * Finds the block of cells a sort or filter should cover, starting from a given range. A
 * single-cell or merged range is a seed that grows outward in eight directions over neighbouring
 * cells with content; a larger range is clipped to the used range and optionally grown downward.
 * Each growth step goes through a shared per-direction helper that locates the cell just past an
 * edge, absorbs a merged cell whole, refuses empty cells and cells in a table, and drops any
 * candidate overlapping a table. Growth loops stop when a step hands back the same range object.
 */
using CYMENEX.Utils;
using CYMENEX.SyvoRia.Model;
using CYMENEX.SyvoRia.Utils;
using System;
using System.Collections.Generic;
namespace CYMENEX.SyvoRia.Commands {
    public class SortOrFilterRangeHelper {
        /// <summary>
        /// One growth pass; it returns the very instance it was given when nothing was added, which
        /// CalculateExtendedRange uses as its stop signal.
        /// </summary>
        delegate CellRange ExtendRange(CellRange range);
        /// <summary>
        /// One helper per direction, built on first use and shared by every instance. Each helper
        /// uses per-thread TopLeft/BottomRight scratch values for a single growth step.
        /// </summary>
        static readonly LazyDictionary<ExtendDirection, ExtendSortRangeBase> extendHelpersTable = new LazyDictionary<ExtendDirection, ExtendSortRangeBase>(CreateExtendHelpersTable);
        /// <summary>
        /// ExtendAll and GetInitialRanges look up all eight directions here, so each one they ask
        /// for needs an entry.
        /// </summary>
        static Dictionary<ExtendDirection, ExtendSortRangeBase> CreateExtendHelpersTable() {
            return new Dictionary<ExtendDirection, ExtendSortRangeBase>() {
                { ExtendDirection.Up, new ExtendSortRangeUp() },
                { ExtendDirection.Down, new ExtendSortRangeDown() },
                { ExtendDirection.Left, new ExtendSortRangeLeft() },
                { ExtendDirection.Right, new ExtendSortRangeRight() },
                { ExtendDirection.UpRight, new ExtendSortRangeUpRight() },
                { ExtendDirection.UpLeft, new ExtendSortRangeUpLeft() },
                { ExtendDirection.DownRight, new ExtendSortRangeDownRight() },
                { ExtendDirection.DownLeft, new ExtendSortRangeDownLeft() }
            };
        }
        readonly Worksheet sheet;
        readonly CellRange range;
        public SortOrFilterRangeHelper(CellRange range) {
            Guard.ArgumentNotNull(range, "range");
            // The worksheet is required because the cast below and every cell, merge and table
            // lookup go through it; a worksheet that is not a Worksheet fails the cast.
            Guard.ArgumentNotNull(range.Worksheet, "sheet");
            this.sheet = (Worksheet)range.Worksheet;
            this.range = range;
        }
        /// <summary>
        /// Same as passing true: a multi-cell selection is also grown downward.
        /// </summary>
        public CellRange GetSheetSortOrFilterRange() {
            return GetSheetSortOrFilterRangeCore(true);
        }
        /// <summary>
        /// With false, a multi-cell selection is only clipped to the used range, and a seed's grown
        /// block is returned without being trimmed back to the seed's columns.
        /// </summary>
        public CellRange GetSheetSortOrFilterRange(bool extendDown) {
            return GetSheetSortOrFilterRangeCore(extendDown);
        }
        /// <summary>
        /// Ignores the range given to the constructor and always takes the seed path from the
        /// active cell alone.
        /// </summary>
        internal CellRange CalculateExtendedRangeFromActiveCell() {
            CellPosition activeCell = sheet.Selection.ActiveCell;
            CellRange range = new CellRange(sheet, activeCell, activeCell);
            return CalculateExtendedRangeOneCellCase(range);
        }
        CellRange GetSheetSortOrFilterRangeCore(bool extendDown) {
            // A single cell or a merged range is treated as a seed to grow from; any other
            // selection is taken as the block the user chose.
            if(range.CellCount == 1L || range.IsMerged) {
                CellRange ranges = CalculateExtendedRangeOneCellCase(range);
                // When growing down and the grown block is wider than the seed, keep the seed's
                // own columns and top row and take only the grown bottom row, never above the
                // seed's top. Example: seed C5 grows to B3:E10, giving C5:C10; a grown block no
                // wider than the seed is returned as is.
                if(extendDown && ranges != null && ranges.Width > range.Width)
                    ranges = new CellRange(ranges.Worksheet, range.TopLeft, new CellPosition(range.RightColumnIndex, Math.Max(ranges.BottomRowIndex, range.TopRowIndex)));
                return ranges;
            } else {
                // A selection with no overlap with the used range yields null, which is returned
                // unchanged.
                CellRange intersectionRange = range.Intersection(sheet.GetUsedRange(true, false));
                if(intersectionRange == null || !extendDown)
                    return intersectionRange;
                // Grows only downward, probing below every column of the clipped range until no
                // column finds more content.
                return CalculateExtendedRange(intersectionRange, ExtendDown);
            }
        }
        CellRange CalculateExtendedRangeOneCellCase(CellRange range) {
            // Only the seed's top-left cell decides whether it already has content.
            ICell cell = sheet.TryGetCell(range.LeftColumnIndex, range.TopRowIndex);
            // For an empty seed, its eight neighbours that have content become the starting block,
            // so an empty cell next to data still finds that data; with no such neighbour the
            // result is null.
            if(cell == null || !cell.HasContent) {
                CellUnion initialRanges = GetInitialRanges(range);
                if(initialRanges.InnerCellRanges.Count == 0)
                    return null;
                // The range covering all the neighbours found; for example, non-empty B1 and C3
                // around empty B2 give B1:C3.
                range = initialRanges.GetCoveredRange();
            }
            return CalculateExtendedRange(range, ExtendAll);
        }
        CellUnion GetInitialRanges(CellRange range) {
            // Each AddPosition call adds at most one range, either a single cell or a whole merged
            // cell.
            CellUnion initialRanges = new CellUnion(sheet, new List<CellRangeBase>());
            AddPosition(initialRanges, range, ExtendDirection.Up);
            AddPosition(initialRanges, range, ExtendDirection.Down);
            AddPosition(initialRanges, range, ExtendDirection.Left);
            AddPosition(initialRanges, range, ExtendDirection.Right);
            AddPosition(initialRanges, range, ExtendDirection.UpLeft);
            AddPosition(initialRanges, range, ExtendDirection.UpRight);
            AddPosition(initialRanges, range, ExtendDirection.DownLeft);
            AddPosition(initialRanges, range, ExtendDirection.DownRight);
            return initialRanges;
        }
        void AddPosition(CellUnion initialRanges, CellRange range, ExtendDirection direction) {
            // Probes one neighbour per direction, chosen with the direction's start index: the
            // seed's left column for up and down, its top row for left and right, and the corner
            // cell for diagonals.
            extendHelpersTable.Value[direction].AddPosition(sheet, initialRanges, range);
        }
        /// <summary>
        /// Repeats whole passes until one returns the same reference; a fresh object means cells
        /// were added, so another pass may find more.
        /// </summary>
        CellRange CalculateExtendedRange(CellRange range, ExtendRange extend) {
            while(true) {
                CellRange newRange = extend(range);
                if (!ReferenceEquals(range, newRange))
                    range = newRange;
                else
                    return newRange;
            }
        }
        /// <summary>
        /// Diagonals run before the sides, each direction growing until blocked. The outer loop
        /// repeats the set because growth on one side can bring new neighbours into reach on
        /// another, such as a row added below exposing content to the right of it.
        /// </summary>
        CellRange ExtendAll(CellRange range) {
            range = Extend(range, ExtendDirection.UpLeft);
            range = Extend(range, ExtendDirection.UpRight);
            range = Extend(range, ExtendDirection.DownLeft);
            range = Extend(range, ExtendDirection.DownRight);
            range = Extend(range, ExtendDirection.Up);
            range = Extend(range, ExtendDirection.Down);
            range = Extend(range, ExtendDirection.Left);
            range = Extend(range, ExtendDirection.Right);
            return range;
        }
        CellRange ExtendDown(CellRange range) {
            return Extend(range, ExtendDirection.Down);
        }
        CellRange Extend(CellRange range, ExtendDirection direction) {
            return extendHelpersTable.Value[direction].Extend(sheet, range);
        }
        abstract class ExtendSortRangeBase {
            /// <summary>
            /// One pair shared by every direction helper on a thread; each Prepare method writes
            /// both values and GetExtendedRange reads them straight away in the same step.
            /// </summary>
            [ThreadStatic]
            static CellPosition topLeft;
            [ThreadStatic]
            static CellPosition bottomRight;
            protected CellPosition TopLeft { get { return topLeft; } set { topLeft = value; } }
            protected CellPosition BottomRight { get { return bottomRight; } set { bottomRight = value; } }
            /// <summary>
            /// Diagonal helpers keep 0, since their GetNextPosition ignores the index.
            /// </summary>
            protected virtual int GetStartIndex(CellRange range) {
                return 0;
            }
            abstract protected CellPosition GetNextPosition(CellRange range, int i);
            abstract protected void PrepareMergedCellRangeSizes(CellRange range, CellRange mergedCellRange);
            abstract protected void PrepareRangeSizes(CellRange range, CellPosition nextPosition);
            public virtual CellRange Extend(Worksheet sheet, CellRange range) {
                // The -1 index is ignored by the diagonal helpers that use this path; the side
                // helpers override Extend to pass real indices.
                return ExtendCore(sheet, range, -1);
            }
            /// <summary>
            /// Adds a merged neighbour whole when its top-left cell has content and lies outside
            /// any table; otherwise adds the single cell only if it qualifies itself.
            /// </summary>
            public void AddPosition(Worksheet sheet, CellUnion initialRanges, CellRange range) {
                List<CellRangeBase> innerRanges = initialRanges.InnerCellRanges;
                CellPosition nextPosition = GetNextPosition(range, GetStartIndex(range));
                CellRange mergedCellRange = GetMergedCellRange(sheet, nextPosition);
                if(mergedCellRange != null && CanExpand(sheet, mergedCellRange.TopLeft))
                    innerRanges.Add(mergedCellRange);
                else if(CanExpand(sheet, nextPosition))
                    innerRanges.Add(new CellRange(sheet, nextPosition, nextPosition));
            }
            /// <summary>
            /// Keeps stepping in one direction with a fixed index, so a side helper grows along one
            /// column or row until that line is blocked.
            /// </summary>
            protected CellRange ExtendCore(Worksheet sheet, CellRange range, int iteration) {
                while(true) {
                    CellPosition nextPosition = GetNextPosition(range, iteration);
                    CellRange newRange = GetExtendedRange(sheet, range, nextPosition);
                    if (!ReferenceEquals(range, newRange))
                        range = newRange;
                    else
                        return newRange;
                }
            }
            /// <summary>
            /// A merged cell just past the edge wins if its top-left cell qualifies; if not, the
            /// plain cell test at nextPosition decides. Returning the unchanged range ends the
            /// calling loop.
            /// </summary>
            CellRange GetExtendedRange(Worksheet sheet, CellRange range, CellPosition nextPosition) {
                CellRange mergedCellRange = GetMergedCellRange(sheet, nextPosition);
                if(mergedCellRange != null && CanExpand(sheet, mergedCellRange.TopLeft)) {
                    PrepareMergedCellRangeSizes(range, mergedCellRange);
                } else {
                    if(!CanExpand(sheet, nextPosition))
                        return range;
                    PrepareRangeSizes(range, nextPosition);
                }
                CellRange rangeToCheck = new CellRange(sheet, this.TopLeft, this.BottomRight);
                // A candidate that overlaps a table is dropped whole, so growth stops at a table's
                // border.
                if(sheet.Tables.ContainsItemsInRange(rangeToCheck, true))
                    return range;
                return rangeToCheck;
            }
            CellRange GetMergedCellRange(Worksheet sheet, CellPosition nextPosition) {
                return sheet.MergedCells.GetMergedCellRange(nextPosition.Column, nextPosition.Row);
            }
            bool CanExpand(Worksheet sheet, CellPosition nextPosition) {
                // The -1 and +1 steps can land past the sheet's edges; a position that fails
                // IsValid never expands.
                if(!nextPosition.IsValid)
                    return false;
                ICell cell = sheet.TryGetCell(nextPosition.Column, nextPosition.Row);
                return cell != null && cell.HasContent && sheet.Tables.TryGetItem(nextPosition) == null;
            }
        }
        /// <summary>
        /// Probes the cell diagonally past the top-right corner; example: B2:C3 probes D1 and grows
        /// to B1:D3.
        /// </summary>
        class ExtendSortRangeUpRight : ExtendSortRangeBase {
            protected override CellPosition GetNextPosition(CellRange range, int i) {
                return new CellPosition(range.RightColumnIndex + 1, range.TopRowIndex - 1);
            }
            /// <summary>
            /// Takes the merged cell's top row and right column while keeping the further-out left
            /// column and bottom row of the two.
            /// </summary>
            protected override void PrepareMergedCellRangeSizes(CellRange range, CellRange mergedCellRange) {
                int left = Math.Min(range.LeftColumnIndex, mergedCellRange.LeftColumnIndex);
                int bottom = Math.Max(range.BottomRowIndex, mergedCellRange.BottomRowIndex);
                TopLeft = new CellPosition(left, mergedCellRange.TopRowIndex);
                BottomRight = new CellPosition(mergedCellRange.RightColumnIndex, bottom);
            }
            protected override void PrepareRangeSizes(CellRange range, CellPosition nextPosition) {
                TopLeft = new CellPosition(range.LeftColumnIndex, nextPosition.Row);
                BottomRight = new CellPosition(nextPosition.Column, range.BottomRowIndex);
            }
        }
        /// <summary>
        /// Probes the cell diagonally past the bottom-right corner; example: B2:C3 probes D4 and
        /// grows to B2:D4.
        /// </summary>
        class ExtendSortRangeDownRight : ExtendSortRangeBase {
            protected override CellPosition GetNextPosition(CellRange range, int i) {
                return new CellPosition(range.RightColumnIndex + 1, range.BottomRowIndex + 1);
            }
            protected override void PrepareMergedCellRangeSizes(CellRange range, CellRange mergedCellRange) {
                int left = Math.Min(range.LeftColumnIndex, mergedCellRange.LeftColumnIndex);
                int top = Math.Min(range.TopRowIndex, mergedCellRange.TopRowIndex);
                TopLeft = new CellPosition(left, top);
                BottomRight = new CellPosition(mergedCellRange.RightColumnIndex, mergedCellRange.BottomRowIndex);
            }
            protected override void PrepareRangeSizes(CellRange range, CellPosition nextPosition) {
                TopLeft = range.TopLeft;
                BottomRight = nextPosition;
            }
        }
        /// <summary>
        /// Probes the cell diagonally past the bottom-left corner; example: B2:C3 probes A4 and
        /// grows to A2:C4.
        /// </summary>
        class ExtendSortRangeDownLeft : ExtendSortRangeBase {
            protected override CellPosition GetNextPosition(CellRange range, int i) {
                return new CellPosition(range.LeftColumnIndex - 1, range.BottomRowIndex + 1);
            }
            protected override void PrepareMergedCellRangeSizes(CellRange range, CellRange mergedCellRange) {
                int right = Math.Max(range.RightColumnIndex, mergedCellRange.RightColumnIndex);
                int top = Math.Min(range.TopRowIndex, mergedCellRange.TopRowIndex);
                TopLeft = new CellPosition(mergedCellRange.LeftColumnIndex, top);
                BottomRight = new CellPosition(right, mergedCellRange.BottomRowIndex);
            }
            protected override void PrepareRangeSizes(CellRange range, CellPosition nextPosition) {
                TopLeft = new CellPosition(nextPosition.Column, range.TopRowIndex);
                BottomRight = new CellPosition(range.RightColumnIndex, nextPosition.Row);
            }
        }
        /// <summary>
        /// Probes the cell diagonally past the top-left corner; example: B2:C3 probes A1 and grows
        /// to A1:C3.
        /// </summary>
        class ExtendSortRangeUpLeft : ExtendSortRangeBase {
            protected override CellPosition GetNextPosition(CellRange range, int i) {
                return new CellPosition(range.LeftColumnIndex - 1, range.TopRowIndex - 1);
            }
            protected override void PrepareMergedCellRangeSizes(CellRange range, CellRange mergedCellRange) {
                int right = Math.Max(range.RightColumnIndex, mergedCellRange.RightColumnIndex);
                int bottom = Math.Max(range.BottomRowIndex, mergedCellRange.BottomRowIndex);
                TopLeft = new CellPosition(mergedCellRange.LeftColumnIndex, mergedCellRange.TopRowIndex);
                BottomRight = new CellPosition(right, bottom);
            }
            protected override void PrepareRangeSizes(CellRange range, CellPosition nextPosition) {
                TopLeft = nextPosition;
                BottomRight = range.BottomRight;
            }
        }
        abstract class ExtendSortRangeVerticallyOrHorizontallyBase : ExtendSortRangeBase {
            abstract protected int GetEndIndex(CellRange range);
            /// <summary>
            /// Start and end are read once from the range before the loop, so columns or rows added
            /// by a wide merged cell are not probed in this call; the repeated passes in
            /// CalculateExtendedRange pick them up.
            /// </summary>
            public override CellRange Extend(Worksheet sheet, CellRange range) {
                int start = GetStartIndex(range);
                int end = GetEndIndex(range);
                for(int i = start; i <= end; i++)
                    range = ExtendCore(sheet, range, i);
                return range;
            }
        }
        /// <summary>
        /// The index is a column: each column of the range probes the cell just above the top row.
        /// Example: A2:C4 with content only in B1 becomes A1:C4, taking the whole new row.
        /// </summary>
        class ExtendSortRangeUp : ExtendSortRangeVerticallyOrHorizontallyBase {
            protected override CellPosition GetNextPosition(CellRange range, int column) {
                return new CellPosition(column, range.TopRowIndex - 1);
            }
            protected override int GetStartIndex(CellRange range) {
                return range.LeftColumnIndex;
            }
            protected override int GetEndIndex(CellRange range) {
                return range.RightColumnIndex;
            }
            /// <summary>
            /// A merged cell can be wider than the range, so the result widens to cover both.
            /// </summary>
            protected int GetLeftColumnIndex(CellRange range, CellRange mergedCellRange) {
                return Math.Min(range.LeftColumnIndex, mergedCellRange.LeftColumnIndex);
            }
            protected int GetRightColumnIndex(CellRange range, CellRange mergedCellRange) {
                return Math.Max(range.RightColumnIndex, mergedCellRange.RightColumnIndex);
            }
            protected override void PrepareMergedCellRangeSizes(CellRange range, CellRange mergedCellRange) {
                TopLeft = new CellPosition(GetLeftColumnIndex(range, mergedCellRange), mergedCellRange.TopRowIndex);
                BottomRight = new CellPosition(GetRightColumnIndex(range, mergedCellRange), range.BottomRowIndex);
            }
            protected override void PrepareRangeSizes(CellRange range, CellPosition nextPosition) {
                TopLeft = new CellPosition(range.LeftColumnIndex, nextPosition.Row);
                BottomRight = range.BottomRight;
            }
        }
        /// <summary>
        /// Shares the column indices and the widening helpers of the upward helper and only flips
        /// which edge moves.
        /// </summary>
        class ExtendSortRangeDown : ExtendSortRangeUp {
            protected override CellPosition GetNextPosition(CellRange range, int column) {
                return new CellPosition(column, range.BottomRowIndex + 1);
            }
            protected override void PrepareMergedCellRangeSizes(CellRange range, CellRange mergedCellRange) {
                TopLeft = new CellPosition(GetLeftColumnIndex(range, mergedCellRange), range.TopRowIndex);
                BottomRight = new CellPosition(GetRightColumnIndex(range, mergedCellRange), mergedCellRange.BottomRowIndex);
            }
            protected override void PrepareRangeSizes(CellRange range, CellPosition nextPosition) {
                TopLeft = range.TopLeft;
                BottomRight = new CellPosition(range.RightColumnIndex, nextPosition.Row);
            }
        }
        /// <summary>
        /// The index is a row: each row of the range probes the cell just left of the left column,
        /// and a content cell pulls in the whole new column.
        /// </summary>
        class ExtendSortRangeLeft : ExtendSortRangeVerticallyOrHorizontallyBase {
            protected override CellPosition GetNextPosition(CellRange range, int row) {
                return new CellPosition(range.LeftColumnIndex - 1, row);
            }
            protected override int GetStartIndex(CellRange range) {
                return range.TopRowIndex;
            }
            protected override int GetEndIndex(CellRange range) {
                return range.BottomRowIndex;
            }
            /// <summary>
            /// A merged cell can be taller than the range, so the result extends to cover both.
            /// </summary>
            protected int GetTopRowIndex(CellRange range, CellRange mergedCellRange) {
                return Math.Min(range.TopRowIndex, mergedCellRange.TopRowIndex);
            }
            protected int GetBottomRowIndex(CellRange range, CellRange mergedCellRange) {
                return Math.Max(range.BottomRowIndex, mergedCellRange.BottomRowIndex);
            }
            protected override void PrepareMergedCellRangeSizes(CellRange range, CellRange mergedCellRange) {
                TopLeft = new CellPosition(mergedCellRange.LeftColumnIndex, GetTopRowIndex(range, mergedCellRange));
                BottomRight = new CellPosition(range.RightColumnIndex, GetBottomRowIndex(range, mergedCellRange));
            }
            protected override void PrepareRangeSizes(CellRange range, CellPosition nextPosition) {
                TopLeft = new CellPosition(nextPosition.Column, range.TopRowIndex);
                BottomRight = range.BottomRight;
            }
        }
        /// <summary>
        /// Shares the row indices and the heightening helpers of the leftward helper and moves the
        /// right edge instead.
        /// </summary>
        class ExtendSortRangeRight : ExtendSortRangeLeft {
            protected override CellPosition GetNextPosition(CellRange range, int row) {
                return new CellPosition(range.RightColumnIndex + 1, row);
            }
            protected override void PrepareMergedCellRangeSizes(CellRange range, CellRange mergedCellRange) {
                TopLeft = new CellPosition(range.LeftColumnIndex, GetTopRowIndex(range, mergedCellRange));
                BottomRight = new CellPosition(mergedCellRange.RightColumnIndex, GetBottomRowIndex(range, mergedCellRange));
            }
            protected override void PrepareRangeSizes(CellRange range, CellPosition nextPosition) {
                TopLeft = range.TopLeft;
                BottomRight = new CellPosition(nextPosition.Column, range.BottomRowIndex);
            }
        }
    }
}
