/*
 * Works out the borders of a merged cell range from the cells it covers and the cells just outside
 * it. Calculate picks one of three paths by the range's shape: a single column, a single row, or a
 * block. Each path clamps neighbour indices to the sheet and populates row and column format
 * indexes. It then fetches each cell's border info with GetActualInfo and passes it to handlers
 * that call the base class's Set* methods. PrepareResult then builds the returned
 * MergedBorderInfo.
 */
using System;
using CYMENEX.SyvoRia.Drawing;
using CYMENEX.SyvoRia.Model.Internal;
using CYMENEX.SyvoRia.Utils;

namespace CYMENEX.SyvoRia.Model
{
    /// <summary>
    /// Range, the Should* flags and all Set* methods come from the base class; this class only
    /// chooses which cells are read and in what order.
    /// </summary>
    public class MergedRangeBordersCalculator : MergedRangeBordersCalculatorBase
    {
        public MergedRangeBordersCalculator(CellRange range, bool contentCellIsHostCell) : base(range, contentCellIsHostCell)
        {
        }

        /// <summary>
        /// Vertical is tested first, so a one-cell range takes the single-column path. Example:
        /// columns 2..2, rows 4..9 is vertical; columns 2..5, row 4 is horizontal; columns 2..5,
        /// rows 4..9 is a table.
        /// </summary>
        public override MergedBorderInfo Calculate()
        {
            CellRange range = Range;
            int leftIndex = range.LeftColumnIndex;
            int rightIndex = range.RightColumnIndex;
            int topIndex = range.TopRowIndex;
            int bottomIndex = range.BottomRowIndex;

            bool isVerticalRangeVector = leftIndex == rightIndex;
            bool isHorizontalRangeVector = topIndex == bottomIndex;

            if (isVerticalRangeVector)
                ProcessVerticalRangeVector(leftIndex, topIndex, bottomIndex);
            else if (isHorizontalRangeVector)
                ProcessHorizontalRangeVector(topIndex, leftIndex, rightIndex);
            else
                ProcessTableRangeVector(leftIndex, rightIndex, topIndex, bottomIndex);

            // Runs after the processing above, turning what the Set* calls gathered in the base
            // class into the result.
            return PrepareResult();
        }

        /// <summary>
        /// One-column range: the top cell supplies the top edge and the inside horizontal border,
        /// the bottom cell the bottom edge, and every cell its left, right and diagonal borders.
        /// </summary>
        void ProcessVerticalRangeVector(int columnIndex, int topIndex, int bottomIndex)
        {
            // Neighbour indices are clamped to the sheet. For example, columnIndex 0 gives
            // prevToColumnIndex 0, so the later inequality checks pass null for the missing left
            // neighbour; the same holds at MaxColumnIndex, row 0 and MaxRowIndex.
            int prevToColumnIndex = Math.Max(0, columnIndex - 1);
            int prevToRowIndex = Math.Max(0, topIndex - 1);
            int nextToColumntIndex = Math.Min(IndicesChecker.MaxColumnIndex, columnIndex + 1);
            int nextToRowIndex = Math.Min(IndicesChecker.MaxRowIndex, bottomIndex + 1);

            // Columns are populated once, from the left neighbour to the right neighbour, since
            // every cell read below lies in them; rows are populated per step.
            PopulateColumnFormatIndexes(prevToColumnIndex, nextToColumntIndex);

            ProcessVerticalVectorEdgeCell(columnIndex, topIndex, prevToColumnIndex, nextToColumntIndex, prevToRowIndex, ProcessLeftRightTopBorder);
            // For a one-cell range topIndex equals bottomIndex, so that cell goes through both
            // edge handlers, against the row above and then the row below.
            ProcessVerticalVectorEdgeCell(columnIndex, bottomIndex, prevToColumnIndex, nextToColumntIndex, nextToRowIndex, ProcessLeftRightBottomBorder);

            // Middle cells only add left, right and diagonal/inside borders, so they are skipped
            // when none of those flags still holds after the edge cells.
            if (ShouldProcessLeftBorder || ShouldProcessRightBorder || ShouldProcessDiagonalOrInsideBorder)
                ProcessVerticalVectorCells(columnIndex, topIndex + 1, bottomIndex - 1, prevToColumnIndex, nextToColumntIndex, ProcessLeftRightBorder);
        }

        /// <summary>
        /// The fourth argument passed to processBorders is the row past this end: the row above for
        /// the top cell, the row below for the bottom cell.
        /// </summary>
        void ProcessVerticalVectorEdgeCell(int columnIndex, int rowIndex, int prevToColumnIndex, int nextToColumntIndex, int adjacentToRowIndex, Action<IActualBorderInfo, IActualBorderInfo, IActualBorderInfo, IActualBorderInfo> processBorders)
        {
            // Only this row and its neighbour row are loaded here, because the column formats were
            // loaded by the caller.
            PopulateRowFormatIndexes(rowIndex, adjacentToRowIndex);
            IActualBorderInfo actualInfo = GetActualInfo(columnIndex, rowIndex);
            IActualBorderInfo adjacentLeftCellInfo = columnIndex != prevToColumnIndex ? GetActualInfo(prevToColumnIndex, rowIndex) : null;
            IActualBorderInfo adjacentRightCellInfo = columnIndex != nextToColumntIndex ? GetActualInfo(nextToColumntIndex, rowIndex) : null;
            // Null when the end row sits on the sheet edge, because the clamped adjacent row then
            // equals rowIndex.
            IActualBorderInfo adjacentTopRowInfo = rowIndex != adjacentToRowIndex ? GetActualInfo(columnIndex, adjacentToRowIndex) : null;
            processBorders(actualInfo, adjacentLeftCellInfo, adjacentRightCellInfo, adjacentTopRowInfo);
        }

        void ProcessVerticalVectorCells(int columnIndex, int topRowIndex, int bottomRowIndex, int prevToColumnIndex, int nextToColumntIndex, ProcessVectorRangeCellBorders processBorders)
        {
            if (bottomRowIndex < topRowIndex)
                return;

            PopulateRowFormatIndexes(topRowIndex, bottomRowIndex);

            for (int rowIndex = topRowIndex; rowIndex <= bottomRowIndex; rowIndex++)
            {
                IActualBorderInfo actualInfo = GetActualInfo(columnIndex, rowIndex);
                IActualBorderInfo adjacentLeftCellInfo = columnIndex != prevToColumnIndex ? GetActualInfo(prevToColumnIndex, rowIndex) : null;
                IActualBorderInfo adjacentRightCellInfo = columnIndex != nextToColumntIndex ? GetActualInfo(nextToColumntIndex, rowIndex) : null;
                processBorders(actualInfo, adjacentLeftCellInfo, adjacentRightCellInfo);
            }
        }

        /// <summary>
        /// Top cell of a column range: its bottom side becomes the merged inside horizontal border,
        /// and the inside vertical border is nulled because a single column has no inner vertical
        /// line.
        /// </summary>
        void ProcessLeftRightTopBorder(IActualBorderInfo actualInfo, IActualBorderInfo adjacentLeftCellInfo, IActualBorderInfo adjacentRightCellInfo, IActualBorderInfo adjacentTopCellInfo)
        {
            SetInsideBorder(actualInfo, BorderSideAccessor.Bottom, MergedBorderInfoAccessor.Horizontal);
            SetNullBorder(MergedBorderInfoAccessor.Vertical);
            ProcessLeftRightBorder(actualInfo, adjacentLeftCellInfo, adjacentRightCellInfo);
            SetTopBorder(actualInfo, adjacentTopCellInfo);
        }

        void ProcessLeftRightBottomBorder(IActualBorderInfo actualInfo, IActualBorderInfo adjacentLeftCellInfo, IActualBorderInfo adjacentRightCellInfo, IActualBorderInfo adjacentBottomCellInfo)
        {
            ProcessLeftRightBorder(actualInfo, adjacentLeftCellInfo, adjacentRightCellInfo);
            SetBottomBorder(actualInfo, adjacentBottomCellInfo);
        }

        /// <summary>
        /// Shared by end and middle cells of a column range; the result tells whether any left,
        /// right or diagonal/inside flag still holds after the Set* calls.
        /// </summary>
        bool ProcessLeftRightBorder(IActualBorderInfo actualInfo, IActualBorderInfo adjacentLeftCellInfo, IActualBorderInfo adjacentRightCellInfo)
        {
            SetLeftBorder(actualInfo, adjacentLeftCellInfo);
            SetRightBorder(actualInfo, adjacentRightCellInfo);
            SetDiagonalBorder(actualInfo);
            return ShouldProcessLeftBorder || ShouldProcessRightBorder || ShouldProcessDiagonalOrInsideBorder;
        }

        /// <summary>
        /// One-row range, the mirror of the column case: the left cell supplies the left edge and
        /// the inside vertical border, the right cell the right edge, and each cell its top, bottom
        /// and diagonal borders.
        /// </summary>
        void ProcessHorizontalRangeVector(int rowIndex, int leftIndex, int rightIndex)
        {
            int prevToColumnIndex = Math.Max(0, leftIndex - 1);
            int prevToRowIndex = Math.Max(0, rowIndex - 1);
            int nextToColumntIndex = Math.Min(IndicesChecker.MaxColumnIndex, rightIndex + 1);
            int nextToRowIndex = Math.Min(IndicesChecker.MaxRowIndex, rowIndex + 1);

            PopulateRowFormatIndexes(prevToRowIndex, nextToRowIndex);

            ProcessHorizontalVectorEdgeCell(leftIndex, rowIndex, prevToRowIndex, nextToRowIndex, prevToColumnIndex, ProcessTopBottomLeftBorder);
            // In a two-cell row, e.g. columns 3..4, both cells are ends and the middle span 4..3
            // is empty.
            ProcessHorizontalVectorEdgeCell(rightIndex, rowIndex, prevToRowIndex, nextToRowIndex, nextToColumntIndex, ProcessTopBottomRightBorder);

            if (ShouldProcessTopBorder || ShouldProcessBottomBorder || ShouldProcessDiagonalOrInsideBorder)
                ProcessHorizontalVectorCells(leftIndex + 1, rightIndex - 1, rowIndex, prevToRowIndex, nextToRowIndex, ProcessTopBottomBorder);
        }

        /// <summary>
        /// The fourth argument is the column past this end: the left neighbour for the left cell,
        /// the right neighbour for the right cell.
        /// </summary>
        void ProcessHorizontalVectorEdgeCell(int columnIndex, int rowIndex, int prevToRowIndex, int nextToRowIndex, int adjacentToColumnIndex, Action<IActualBorderInfo, IActualBorderInfo, IActualBorderInfo, IActualBorderInfo> processBorders)
        {
            PopulateColumnFormatIndexes(columnIndex, adjacentToColumnIndex);
            IActualBorderInfo actualInfo = GetActualInfo(columnIndex, rowIndex);
            IActualBorderInfo adjacentTopCellInfo = rowIndex != prevToRowIndex ? GetActualInfo(columnIndex, prevToRowIndex) : null;
            IActualBorderInfo adjacentBottomCellInfo = rowIndex != nextToRowIndex ? GetActualInfo(columnIndex, nextToRowIndex) : null;
            IActualBorderInfo adjacentLeftCellInfo = columnIndex != adjacentToColumnIndex ? GetActualInfo(adjacentToColumnIndex, rowIndex) : null;
            processBorders(actualInfo, adjacentTopCellInfo, adjacentBottomCellInfo, adjacentLeftCellInfo);
        }

        void ProcessHorizontalVectorCells(int leftColumnIndex, int rightColumnIndex, int rowIndex, int prevToRowIndex, int nextToRowIndex, ProcessVectorRangeCellBorders processBorders)
        {
            if (rightColumnIndex < leftColumnIndex)
                return;

            PopulateColumnFormatIndexes(leftColumnIndex, rightColumnIndex);

            for (int columnIndex = leftColumnIndex; columnIndex <= rightColumnIndex; columnIndex++)
            {
                IActualBorderInfo actualInfo = GetActualInfo(columnIndex, rowIndex);
                IActualBorderInfo adjacentTopCellInfo = rowIndex != prevToRowIndex ? GetActualInfo(columnIndex, prevToRowIndex) : null;
                IActualBorderInfo adjacentBottomCellInfo = rowIndex != nextToRowIndex ? GetActualInfo(columnIndex, nextToRowIndex) : null;
                processBorders(actualInfo, adjacentTopCellInfo, adjacentBottomCellInfo);
            }
        }

        /// <summary>
        /// Left cell of a row range: its right side becomes the merged inside vertical border, and
        /// the inside horizontal border is nulled.
        /// </summary>
        void ProcessTopBottomLeftBorder(IActualBorderInfo actualInfo, IActualBorderInfo adjacentTopCellInfo, IActualBorderInfo adjacentBottomCellInfo, IActualBorderInfo adjacentLeftCellInfo)
        {
            SetInsideBorder(actualInfo, BorderSideAccessor.Right, MergedBorderInfoAccessor.Vertical);
            SetNullBorder(MergedBorderInfoAccessor.Horizontal);
            ProcessTopBottomBorder(actualInfo, adjacentTopCellInfo, adjacentBottomCellInfo);
            SetLeftBorder(actualInfo, adjacentLeftCellInfo);
        }

        void ProcessTopBottomRightBorder(IActualBorderInfo actualInfo, IActualBorderInfo adjacentTopCellInfo, IActualBorderInfo adjacentBottomCellInfo, IActualBorderInfo adjacentRightCellInfo)
        {
            ProcessTopBottomBorder(actualInfo, adjacentTopCellInfo, adjacentBottomCellInfo);
            SetRightBorder(actualInfo, adjacentRightCellInfo);
        }

        bool ProcessTopBottomBorder(IActualBorderInfo actualInfo, IActualBorderInfo adjacentTopCellInfo, IActualBorderInfo adjacentBottomCellInfo)
        {
            SetTopBorder(actualInfo, adjacentTopCellInfo);
            SetBottomBorder(actualInfo, adjacentBottomCellInfo);
            SetDiagonalBorder(actualInfo);
            return ShouldProcessTopBorder || ShouldProcessBottomBorder || ShouldProcessDiagonalOrInsideBorder;
        }

        /// <summary>
        /// Block of at least two rows and two columns: two corners get their own handlers, the
        /// other outer cells are walked along the edges, and inner cells only get diagonals.
        /// Example: columns 1..3, rows 1..3 has corners (1,1) and (3,3) and one inner cell (2,2).
        /// </summary>
        void ProcessTableRangeVector(int leftIndex, int rightIndex, int topIndex, int bottomIndex)
        {
            int prevToColumnIndex = Math.Max(0, leftIndex - 1);
            int prevToRowIndex = Math.Max(0, topIndex - 1);
            int nextToColumntIndex = Math.Min(IndicesChecker.MaxColumnIndex, rightIndex + 1);
            int nextToRowIndex = Math.Min(IndicesChecker.MaxRowIndex, bottomIndex + 1);

            // The corner calls populate the left and previous columns with the top and previous
            // rows, then the right and next columns with the bottom and next rows, which the edge
            // walks below also read.
            ProcessCornerCell(leftIndex, topIndex, prevToColumnIndex, prevToRowIndex, ProcessTopLeftBorder);
            ProcessCornerCell(rightIndex, bottomIndex, nextToColumntIndex, nextToRowIndex, ProcessBottomRightBorder);

            ProcessVerticalBorderCells(topIndex, bottomIndex, leftIndex, prevToColumnIndex, rightIndex, nextToColumntIndex);
            ProcessHorizontalBorderCells(leftIndex, rightIndex, topIndex, prevToRowIndex, bottomIndex, nextToRowIndex);

            ProcessInnerCells(leftIndex, rightIndex, topIndex, bottomIndex, ProcessDiagonalBorder);
        }

        /// <summary>
        /// Each outer cell is handled once per side. The left edge runs from topIndex + 1 to
        /// bottomIndex, which takes the bottom-left cell. The right edge runs from topIndex to
        /// bottomIndex - 1, which takes the top-right cell. The top-left and bottom-right corners
        /// were already done by ProcessCornerCell.
        /// </summary>
        void ProcessVerticalBorderCells(int topIndex, int bottomIndex, int leftIndex, int adjacentToLeftIndex, int rightIndex, int adjacentToRightIndex)
        {
            bool shouldProcessLeftBorder = ShouldProcessLeftBorder;
            bool shouldProcessRightBorder = ShouldProcessRightBorder;
            bool shouldProcessDiagonalOrInsideBorder = ShouldProcessDiagonalOrInsideBorder;
            if (!shouldProcessLeftBorder && !shouldProcessRightBorder && !shouldProcessDiagonalOrInsideBorder)
                return;

            int firstIndex = topIndex + 1;
            int lastIndex = bottomIndex - 1;
            // For a two-row block, e.g. rows 4..5, there are no middle rows; the top and bottom
            // rows were populated by the corner calls.
            if (firstIndex <= lastIndex)
                PopulateRowFormatIndexes(firstIndex, lastIndex);
            if (shouldProcessLeftBorder || shouldProcessDiagonalOrInsideBorder)
                ProcessVerticalBorderCellsCore(firstIndex, bottomIndex, leftIndex, adjacentToLeftIndex, ProcessLeftBorder);
            if (shouldProcessRightBorder || ShouldProcessDiagonalOrInsideBorder)
                ProcessVerticalBorderCellsCore(topIndex, lastIndex, rightIndex, adjacentToRightIndex, ProcessRightBorder);
        }

        /// <summary>
        /// Same split along rows: the top edge covers leftIndex + 1 to rightIndex, and the bottom
        /// edge covers leftIndex to rightIndex - 1.
        /// </summary>
        void ProcessHorizontalBorderCells(int leftIndex, int rightIndex, int topIndex, int adjacentToTopIndex, int bottomIndex, int adjacentToBottomIndex)
        {
            bool shouldProcessTopBorder = ShouldProcessTopBorder;
            bool shouldProcessBottomBorder = ShouldProcessBottomBorder;
            bool shouldProcessDiagonalOrInsideBorder = ShouldProcessDiagonalOrInsideBorder;
            if (!shouldProcessTopBorder && !shouldProcessBottomBorder && !shouldProcessDiagonalOrInsideBorder)
                return;

            int firstIndex = leftIndex + 1;
            int lastIndex = rightIndex - 1;
            if (firstIndex <= lastIndex)
                PopulateColumnFormatIndexes(firstIndex, lastIndex);
            if (shouldProcessTopBorder || shouldProcessDiagonalOrInsideBorder)
                ProcessHorizontalBorderCellsCore(firstIndex, rightIndex, topIndex, adjacentToTopIndex, ProcessTopBorder);
            if (shouldProcessBottomBorder || ShouldProcessDiagonalOrInsideBorder)
                ProcessHorizontalBorderCellsCore(leftIndex, lastIndex, bottomIndex, adjacentToBottomIndex, ProcessBottomBorder);
        }

        /// <summary>
        /// Reads a corner with its neighbour in the same row and in the same column. Each neighbour
        /// is null when clamping made it equal to the corner, e.g. leftIndex 0 at the top-left.
        /// </summary>
        void ProcessCornerCell(int columnIndex, int rowIndex, int adjacentColumnIndex, int adjacentRowIndex, Action<IActualBorderInfo, IActualBorderInfo, IActualBorderInfo> processBorders)
        {
            PopulateColumnFormatIndexes(columnIndex, adjacentColumnIndex);
            PopulateRowFormatIndexes(rowIndex, adjacentRowIndex);
            IActualBorderInfo actualInfo = GetActualInfo(columnIndex, rowIndex);
            IActualBorderInfo adjacentInRowInfo = columnIndex != adjacentColumnIndex ? GetActualInfo(adjacentColumnIndex, rowIndex) : null;
            IActualBorderInfo adjacentInColumnInfo = rowIndex != adjacentRowIndex ? GetActualInfo(columnIndex, adjacentRowIndex) : null;
            processBorders(actualInfo, adjacentInRowInfo, adjacentInColumnInfo);
        }

        /// <summary>
        /// Stops the walk as soon as the handler reports no remaining flag, so later cells on this
        /// edge are not read.
        /// </summary>
        void ProcessVerticalBorderCellsCore(int topRowIndex, int bottomRowIndex, int columnIndex, int adjacentColumnIndex, ProcessCellBorders processBorders)
        {
            for (int rowIndex = topRowIndex; rowIndex <= bottomRowIndex; rowIndex++)
            {
                IActualBorderInfo actualInfo = GetActualInfo(columnIndex, rowIndex);
                IActualBorderInfo adjacentCellInfo = columnIndex != adjacentColumnIndex ? GetActualInfo(adjacentColumnIndex, rowIndex) : null;
                if (!processBorders(actualInfo, adjacentCellInfo))
                    return;
            }
        }

        void ProcessHorizontalBorderCellsCore(int leftColumnIndex, int rightColumnIndex, int rowIndex, int adjacentRowIndex, ProcessCellBorders processBorders)
        {
            for (int columnIndex = leftColumnIndex; columnIndex <= rightColumnIndex; columnIndex++)
            {
                IActualBorderInfo actualInfo = GetActualInfo(columnIndex, rowIndex);
                IActualBorderInfo adjacentCellInfo = rowIndex != adjacentRowIndex ? GetActualInfo(columnIndex, adjacentRowIndex) : null;
                if (!processBorders(actualInfo, adjacentCellInfo))
                    return;
            }
        }

        /// <summary>
        /// Covers only cells strictly inside the block, so a block two rows or two columns wide has
        /// none. A null neighbour is passed because only the diagonal is set.
        /// </summary>
        void ProcessInnerCells(int leftColumnIndex, int rightColumnIndex, int topRowIndex, int bottomRowIndex, ProcessCellBorders processBorders)
        {
            if (!ShouldProcessDiagonalOrInsideBorder)
                return;
            for (int columnIndex = leftColumnIndex + 1; columnIndex <= rightColumnIndex - 1; columnIndex++)
            {
                for (int rowIndex = topRowIndex + 1; rowIndex <= bottomRowIndex - 1; rowIndex++)
                {
                    IActualBorderInfo actualInfo = GetActualInfo(columnIndex, rowIndex);
                    // A false result ends the row loop of the current column; the column loop goes
                    // on.
                    if (!processBorders(actualInfo, null))
                        break;
                }
            }
        }

        /// <summary>
        /// The top-left corner supplies both merged inside borders, the vertical one from its right
        /// side and the horizontal one from its bottom side. It also sets the top, left and
        /// diagonal borders.
        /// </summary>
        void ProcessTopLeftBorder(IActualBorderInfo actualInfo, IActualBorderInfo adjacentLeftCellInfo, IActualBorderInfo adjacentTopCellInfo)
        {
            SetInsideBorder(actualInfo, BorderSideAccessor.Right, MergedBorderInfoAccessor.Vertical);
            SetInsideBorder(actualInfo, BorderSideAccessor.Bottom, MergedBorderInfoAccessor.Horizontal);
            SetTopBorder(actualInfo, adjacentTopCellInfo);
            SetLeftBorder(actualInfo, adjacentLeftCellInfo);
            SetDiagonalBorder(actualInfo);
        }

        void ProcessBottomRightBorder(IActualBorderInfo actualInfo, IActualBorderInfo adjacentRightCellInfo, IActualBorderInfo adjacentBottomCellInfo)
        {
            SetBottomBorder(actualInfo, adjacentBottomCellInfo);
            SetRightBorder(actualInfo, adjacentRightCellInfo);
            SetDiagonalBorder(actualInfo);
        }

        /// <summary>
        /// Each edge handler sets one side plus the diagonal and returns whether that side's flag
        /// or the diagonal/inside flag still holds; a false result ends the edge walk.
        /// </summary>
        bool ProcessLeftBorder(IActualBorderInfo actualInfo, IActualBorderInfo adjacentCellInfo)
        {
            SetLeftBorder(actualInfo, adjacentCellInfo);
            SetDiagonalBorder(actualInfo);
            return ShouldProcessLeftBorder || ShouldProcessDiagonalOrInsideBorder;
        }

        bool ProcessRightBorder(IActualBorderInfo actualInfo, IActualBorderInfo adjacentCellInfo)
        {
            SetRightBorder(actualInfo, adjacentCellInfo);
            SetDiagonalBorder(actualInfo);
            return ShouldProcessRightBorder || ShouldProcessDiagonalOrInsideBorder;
        }

        bool ProcessTopBorder(IActualBorderInfo actualInfo, IActualBorderInfo adjacentCellInfo)
        {
            SetTopBorder(actualInfo, adjacentCellInfo);
            SetDiagonalBorder(actualInfo);
            return ShouldProcessTopBorder || ShouldProcessDiagonalOrInsideBorder;
        }

        bool ProcessBottomBorder(IActualBorderInfo actualInfo, IActualBorderInfo adjacentCellInfo)
        {
            SetBottomBorder(actualInfo, adjacentCellInfo);
            SetDiagonalBorder(actualInfo);
            return ShouldProcessBottomBorder || ShouldProcessDiagonalOrInsideBorder;
        }

        bool ProcessDiagonalBorder(IActualBorderInfo actualInfo, IActualBorderInfo adjacentCellInfo)
        {
            SetDiagonalBorder(actualInfo);
            return ShouldProcessDiagonalOrInsideBorder;
        }

        /// <summary>
        /// Handler for a cell and its one outside neighbour, which may be null; false stops an edge
        /// walk.
        /// </summary>
        delegate bool ProcessCellBorders(IActualBorderInfo actualInfo, IActualBorderInfo adjacentCellInfo);
        /// <summary>
        /// Handler for a middle cell of a single row or column with its two neighbours across it,
        /// either of which may be null at the sheet edge.
        /// </summary>
        delegate bool ProcessVectorRangeCellBorders(IActualBorderInfo actualInfo, IActualBorderInfo adjacentCellInfo1, IActualBorderInfo adjacentCellInfo2);
    }
}
