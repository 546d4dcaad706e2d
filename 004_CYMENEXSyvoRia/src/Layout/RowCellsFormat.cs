/*
 * Splits one row's visible span into consecutive column ranges, each with a format index, and the
 * ranges are added in the order the enumerator yields cells. The factory picks a builder by
 * whether the row applies its own style. Each builder walks a visible-cells enumerator that the
 * factory has already moved onto the first cell. It keeps the pending cell in fields and emits it
 * when the next cell arrives or when the walk ends. The row-style builder also fills gaps and
 * edges with the row format, marked as having no cell. Builders belong to the factory and keep
 * per-call state in fields, so one Build must finish before the next starts.
 */
namespace CYMENEX.SyvoRia.Layout {
	public class RowCellsFormatBuilder {
		#region Fields
		/// <summary>
		/// Build sets the row fields. ProcessCellProperties sets the pending-range fields, which
		/// CreateProcessedCellFormat reads.
		/// </summary>
		int rowFormatIndex;
		int rowIndex;
		int processedStartColumn;
		int processedEndColumn;
		int processedFormatIndex;
		#endregion
		#region Properties
		protected int RowFormatIndex { get { return rowFormatIndex; } }
		protected int RowIndex { get { return rowIndex; } }
		protected int ProcessedStartColumn { get { return processedStartColumn; } }
		protected int ProcessedEndColumn { get { return processedEndColumn; } }
		protected int ProcessedFormatIndex { get { return processedFormatIndex; } }
		#endregion
		/// <summary>
		/// Every caller passes the same column for start and end, so each pending range covers
		/// exactly one cell.
		/// </summary>
		protected void ProcessCellProperties(int startColumn, int endColumn, int formatIndex) {
			processedStartColumn = startColumn;
			processedEndColumn = endColumn;
			processedFormatIndex = formatIndex;
		}
		/// <summary>
		/// The enumerator must already be on a cell, because Setup reads Current before the loop
		/// calls MoveNext.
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
		protected void ProcessCell(RowCellsFormat result, Model.ICell current) {
			int currentColumn = current.ColumnIndex;
			int currentFormatIndex = current.FormatIndex;
			ProcessCellCore(result, currentColumn, currentFormatIndex);
		}
		/// <summary>
		/// A hasCell value of false marks a gap range that takes the row format rather than a cell
		/// format. Both positions use the row index that Build stored.
		/// </summary>
		protected RangeFormat CreateFormat(int startColumn, int endColumn, int formatIndex, bool hasCell) {
			FormatProvider formatProvider = new FormatProvider();
			formatProvider.UpdateCellFormatIndex(formatIndex, hasCell);
			Model.CellPosition start = new Model.CellPosition(startColumn, RowIndex);
			Model.CellPosition end = new Model.CellPosition(endColumn, RowIndex);
			return new RangeFormat(start, end, formatProvider);
		}
		protected RangeFormat CreateProcessedCellFormat() {
			return CreateFormat(ProcessedStartColumn, ProcessedEndColumn, ProcessedFormatIndex, true);
		}
		protected virtual void Setup(RowCellsFormat result, Model.ICell firstCell) {
			int firstCellColumn = firstCell.ColumnIndex;
			ProcessCellProperties(firstCellColumn, firstCellColumn, firstCell.FormatIndex);
		}
		/// <summary>
		/// The base builder emits the previous cell and then starts a new pending cell. Gaps
		/// between cells produce no range.
		/// </summary>
		protected virtual void ProcessCellCore(RowCellsFormat result, int currentColumn, int currentFormatIndex) {
			result.Add(CreateProcessedCellFormat());
			ProcessCellProperties(currentColumn, currentColumn, currentFormatIndex);
		}
		protected virtual void Finish(RowCellsFormat result) {
			result.Add(CreateProcessedCellFormat());
		}
	}
	public class RowCellsFormatWithRowBuilder : RowCellsFormatBuilder {
		#region Fields
		int left;
		int right;
		#endregion
		#region Properties
		public int Left { get { return left; } set { left = value; } }
		public int Right { get { return right; } set { right = value; } }
		#endregion
		protected override void Setup(RowCellsFormat format, Model.ICell firstCell) {
			int currentColumn = firstCell.ColumnIndex;
			int currentFormatIndex = firstCell.FormatIndex;
			// For example, with left 2 and the first cell in column 5, the range 2..4 gets the row
			// format before the cell. If the first cell is at or before left, nothing is added.
			if (currentColumn > left) {
				format.Add(CreateFormat(left, currentColumn - 1, RowFormatIndex, false));
				ProcessCellProperties(currentColumn, currentColumn, currentFormatIndex);
			}
			else
				ProcessCellProperties(currentColumn, currentColumn, currentFormatIndex);
		}
		protected override void ProcessCellCore(RowCellsFormat result, int currentColumn, int currentFormatIndex) {
			result.Add(CreateProcessedCellFormat());
			// For example, with the pending cell in column 3 and the next in column 6, this emits
			// 3..3 and then 4..5 with the row format. A next cell in column 4 emits no gap.
			if (ProcessedEndColumn + 1 != currentColumn)
				result.Add(CreateFormat(ProcessedEndColumn + 1, currentColumn - 1, RowFormatIndex, false));
			ProcessCellProperties(currentColumn, currentColumn, currentFormatIndex);
		}
		protected override void Finish(RowCellsFormat result) {
			result.Add(CreateProcessedCellFormat());
			// For example, with the last cell in column 8 and right 10, the range 9..10 gets the
			// row format.
			if (ProcessedEndColumn < right)
				result.Add(CreateFormat(ProcessedEndColumn + 1, right, RowFormatIndex, false));
		}
	}
	public class RowCellsFormatBuildersFactory {
		readonly RowCellsFormatWithRowBuilder rowBuilder = new RowCellsFormatWithRowBuilder();
		readonly RowCellsFormatBuilder cellsBuilder = new RowCellsFormatBuilder();
		public RowCellsFormat Build(Model.Row row, int left, int right) {
			int rowFormatIndex = row.FormatIndex;
			int rowIndex = row.RowIndex;
			if (row.ApplyStyle) {
				// A styled row with no cells, or with no cells visible in left..right, becomes one
				// row-format range spanning left..right.
				if (row.Cells.IsEmpty)
					return GetFormatForEmptyVisibleCells(left, right, rowIndex, rowFormatIndex);
				else {
					VisibleRowCellsEnumerator visibleCellsEnumerator = new VisibleRowCellsEnumerator(row, left, right);
					visibleCellsEnumerator.HasCustomRowFormat = true;
					if (visibleCellsEnumerator.MoveNext()) {
						rowBuilder.Left = left;
						rowBuilder.Right = right;
						return rowBuilder.Build(visibleCellsEnumerator, rowIndex, rowFormatIndex);
					}
					else
						return GetFormatForEmptyVisibleCells(left, right, rowIndex, rowFormatIndex);
				}
			}
			else {
				VisibleRowCellsEnumerator visibleCellsEnumerator = new VisibleRowCellsEnumerator(row, left, right);
				if (visibleCellsEnumerator.MoveNext())
					return cellsBuilder.Build(visibleCellsEnumerator, rowIndex, rowFormatIndex);
				else
					return RowCellsFormat.Empty;
			}
		}
		/// <summary>
		/// This repeats CreateFormat with hasCell false, but takes the row index as a parameter
		/// because no builder has stored one on this path.
		/// </summary>
		RowCellsFormat GetFormatForEmptyVisibleCells(int startColumn, int endColumn, int row, int formatIndex) {
			RowCellsFormat format = new RowCellsFormat();
			FormatProvider formatProvider = new FormatProvider();
			formatProvider.UpdateCellFormatIndex(formatIndex, false);
			Model.CellPosition start = new Model.CellPosition(startColumn, row);
			Model.CellPosition end = new Model.CellPosition(endColumn, row);
			RangeFormat rangeFormat = new RangeFormat(start, end, formatProvider);
			format.Add(rangeFormat);
			return format;
		}
	}
}
