/*
 * Turns one row's visible cells into a RowCellsFormat, a list of one-row ranges in the order the
 * cells enumerator yields them. RowCellsFormatBuilder keeps the last cell read as pending
 * processed state. It adds that cell's one-column range, with HasCell true, when the next cell
 * arrives or in Finish. RowCellsFormatWithRowBuilder overrides these three steps to also add
 * row-format ranges around the cells. RowCellsFormatBuildersFactory chooses between the two
 * builders by the row's ApplyStyle flag and handles rows without visible cells.
 */
namespace CYMENEX.SyvoRia.PrintLayoutEngine {
    using CYMENEX.SyvoRia.Model;

    public class RowCellsFormatBuilder {
        int rowFormatIndex;
        int rowIndex;

        protected int RowFormatIndex { get { return rowFormatIndex; } }
        protected int RowIndex { get { return rowIndex; } }

        /// <summary>
        /// Pending cell span and format index, set by ProcessCellProperties and emitted as a range
        /// on the next cell or in Finish.
        /// </summary>
        int processedStartColumn;
        int processedEndColumn;
        int processedFormatIndex;
        protected int ProcessedStartColumn { get { return processedStartColumn; } }
        protected int ProcessedEndColumn { get { return processedEndColumn; } }
        protected int ProcessedFormatIndex { get { return processedFormatIndex; } }
        protected void ProcessCellProperties(int startColumn, int endColumn, int formatIndex) {
            this.processedStartColumn = startColumn;
            this.processedEndColumn = endColumn;
            this.processedFormatIndex = formatIndex;
        }

        #region Public Methods
        /// <summary>
        /// The enumerator must already be on the first cell, since Setup reads Current before any
        /// MoveNext; the factory calls MoveNext first and builds only when it returns true. The row
        /// index and row format index stored here are read later by CreateFormat and by the
        /// overrides.
        /// </summary>
        public RowCellsFormat Build(VisibleRowCellsEnumerator cellsEnumerator, int rowIndex, int rowFormatIndex) {
            this.rowFormatIndex = rowFormatIndex;
            this.rowIndex = rowIndex;
            RowCellsFormat result = new RowCellsFormat();
            Setup(result, cellsEnumerator.Current);
            while (cellsEnumerator.MoveNext())
                ProcessCell(result, cellsEnumerator.Current);
            Finish(result);
            return result;
        }
        #endregion

        protected void ProcessCell(RowCellsFormat result, ICell current) {
            int currentColumn = current.ColumnIndex;
            int currentFormatIndex = current.FormatIndex;
            ProcessCellCore(result, currentColumn, currentFormatIndex);
        }

        /// <summary>
        /// Every range lies on the single row stored by Build and runs from startColumn to
        /// endColumn.
        /// </summary>
        protected RangeFormat CreateFormat(int startColumn, int endColumn, int formatIndex, bool hasCell) {
            FormatProvider provider = new FormatProvider();
            provider.UpdateCellFormatIndex(formatIndex, hasCell);
            CellPosition start = new CellPosition(startColumn, RowIndex);
            CellPosition end = new CellPosition(endColumn, RowIndex);
            return new RangeFormat(start, end, provider);
        }
        protected RangeFormat CreateProcessedCellFormat() {
            return CreateFormat(ProcessedStartColumn, ProcessedEndColumn, ProcessedFormatIndex, true);
        }

        protected virtual void Setup(RowCellsFormat result, ICell firstCell) {
            int columnIndex = firstCell.ColumnIndex;
            ProcessCellProperties(columnIndex, columnIndex, firstCell.FormatIndex);
        }
        /// <summary>
        /// Example: cells at columns 2 and 3 add range 2..2 when column 3 arrives, and 3..3 stays
        /// pending until the next cell or Finish.
        /// </summary>
        protected virtual void ProcessCellCore(RowCellsFormat result, int currentColumn, int currentFormatIndex) {
            result.Add(CreateProcessedCellFormat());
            ProcessCellProperties(currentColumn, currentColumn, currentFormatIndex);
        }

        protected virtual void Finish(RowCellsFormat result) {
            result.Add(CreateProcessedCellFormat());
        }
    }
    /// <summary>
    /// Also fills the gaps before, between and after the cells with the row format (HasCell false),
    /// so a styled row covers Left..Right without holes.
    /// </summary>
    public class RowCellsFormatWithRowBuilder : RowCellsFormatBuilder {
        int left;
        public int Left { get { return left; } set { left = value; } }
        int right;
        public int Right { get { return right; } set { right = value; } }
        protected override void Setup(RowCellsFormat format, ICell firstCell) {
            int firstColumnIndex = firstCell.ColumnIndex;
            int firstFormatIndex = firstCell.FormatIndex;
            if (firstColumnIndex > left) {
                // Cells before the first one get the row format from the left edge of the print
                // area, e.g. a first cell at column 3 with a left edge of 0 adds a range of 0..2.
                format.Add(CreateFormat(left, firstColumnIndex - 1, RowFormatIndex, false));
                ProcessCellProperties(firstColumnIndex, firstColumnIndex, firstFormatIndex);
            } else
                ProcessCellProperties(firstColumnIndex, firstColumnIndex, firstFormatIndex);
        }
        protected override void ProcessCellCore(RowCellsFormat result, int currentColumn, int currentFormatIndex) {
            result.Add(CreateProcessedCellFormat());
            // Example: a pending cell at 2 and a next cell at 5 add 2..2 and then the gap 3..4
            // with the row format and HasCell false; a next cell at 3 adds no gap.
            if (ProcessedEndColumn + 1 != currentColumn)
                result.Add(CreateFormat(ProcessedEndColumn + 1, currentColumn - 1, RowFormatIndex, false));
            ProcessCellProperties(currentColumn, currentColumn, currentFormatIndex);
        }
        protected override void Finish(RowCellsFormat result) {
            result.Add(CreateProcessedCellFormat());
            // Example: a last cell at 7 with Right 10 adds 8..10 with the row format; a last cell
            // at or past Right adds nothing.
            if(ProcessedEndColumn < right)
                result.Add(CreateFormat(ProcessedEndColumn + 1, right, RowFormatIndex, false));
        }
    }
    public class RowCellsFormatBuildersFactory {
        /// <summary>
        /// Both builders are reused across Build calls, and each Build overwrites their row state.
        /// Left and Right are set again before every styled row.
        /// </summary>
        readonly RowCellsFormatWithRowBuilder rowBuilder = new RowCellsFormatWithRowBuilder();
        readonly RowCellsFormatBuilder cellsBuilder = new RowCellsFormatBuilder();

        public RowCellsFormat Build(Row row, int left, int right) {
            int formatIndex = row.FormatIndex;
            int rowIndex = row.RowIndex;
            if (row.ApplyStyle) {
                // A styled row without cells gets one row-format range over left..right with
                // HasCell false.
                if (row.Cells.IsEmpty)
                    return GetFormatForEmptyVisibleCells(left, right, rowIndex, formatIndex);

                VisibleRowCellsEnumerator enumerator = new VisibleRowCellsEnumerator(row, left, right);
                enumerator.HasCustomRowFormat = true;
                // A styled row with no visible cell in left..right falls back to the same single
                // row-format range as a row without cells.
                if (enumerator.MoveNext()) {
                    this.rowBuilder.Left = left;
                    this.rowBuilder.Right = right;
                    return this.rowBuilder.Build(enumerator, rowIndex, formatIndex);
                }
                else
                    return GetFormatForEmptyVisibleCells(left, right, rowIndex, formatIndex);
            } else {
                VisibleRowCellsEnumerator enumerator = new VisibleRowCellsEnumerator(row, left, right);
                // An unstyled row with no visible cell yields RowCellsFormat.Empty, so its row
                // format is not applied.
                if (enumerator.MoveNext())
                    return this.cellsBuilder.Build(enumerator, rowIndex, formatIndex);
                else
                    return RowCellsFormat.Empty;
            }
        }
        /// <summary>
        /// Example: left 0 and right 5 on row 9 give one range from (0,9) to (5,9).
        /// </summary>
        RowCellsFormat GetFormatForEmptyVisibleCells(int startColumn, int endColumn, int row, int formatIndex) {
            RowCellsFormat result = new RowCellsFormat();
            FormatProvider provider = new FormatProvider();
            provider.UpdateCellFormatIndex(formatIndex, false);
            CellPosition start = new CellPosition(startColumn, row);
            CellPosition end = new CellPosition(endColumn, row);
            RangeFormat range = new RangeFormat(start, end, provider);
            result.Add(range);
            return result;
        }
    }
}
