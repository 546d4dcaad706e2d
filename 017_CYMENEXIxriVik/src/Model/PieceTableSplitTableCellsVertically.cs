/*
 * Splits a cell into partsCount rows. A split count of 1 does nothing. When the pattern cell
 * starts a vertical merge, the existing merge groups in the selected columns are broken up instead
 * of adding rows. Otherwise the row's height is divided, partsCount - 1 rows are inserted below
 * it, and every cell outside the selected column range is merged down across the new rows, so only
 * the selected cells appear split.
 */
using System.Collections.Generic;
using CYMENEX.Office.History;
using CYMENEX.Utils;
using CYMENEX.IxriVik.Layout;
namespace CYMENEX.IxriVik.Model {
	#region PieceTableSplitTableCellsVertically
	public class PieceTableSplitTableCellsVertically : PieceTableTableBaseCommand {
		#region Fields
		readonly TableCell patternCell;
		readonly int partsCount;
		readonly int columnsCount;
		readonly bool forceVisible;
		#endregion
		public PieceTableSplitTableCellsVertically(PieceTable pieceTable, TableCell patternCell, int partsCount, int columnsCount, bool forceVisible)
			: base(pieceTable) {
			Guard.ArgumentNotNull(patternCell, "patternCell");
			this.patternCell = patternCell;
			this.partsCount = partsCount;
			this.columnsCount = columnsCount;
			this.forceVisible = forceVisible;
		}
		#region Properties
		protected override bool SuppressTracking { get { return true; } }
		#endregion
		protected internal override void ExecuteCore() {
			using (HistoryTransaction transaction = new HistoryTransaction(DocumentModel.History)) {
				// Returning here still disposes the transaction through the using block.
				if (partsCount == 1)
					return;
				TableRow sourceRow = patternCell.Row;
				int firstCellIndexToSplit = patternCell.IndexInRow;
				TableCellCollection cellsInRow = sourceRow.Cells;
				if (cellsInRow[firstCellIndexToSplit].VerticalMerging == MergingState.Restart) {
					SplitMergedCellsVertically(cellsInRow);
					return;
				}
				InsertRows(sourceRow);
				int count = cellsInRow.Count;
				int endCellIndex = GetSelectedCellsEndIndex();
				for (int i = 0; i < count; i++) {
					// Only cells outside the range from IndexInRow to GetSelectedCellsEndIndex are
					// merged; the selected cells stay as separate rows.
					if (i < firstCellIndexToSplit || i > endCellIndex) {
						TableCell cell = cellsInRow[i];
						TableCell start = cell.Table.GetFirstCellInVerticalMergingGroup(cell);
						// The number of rows above this cell in its merge group, so the merge can
						// restart from the group's first cell. Example: a group starting at row 3
						// with the cell in row 5 and 3 parts merges 3 + 2 = 5 rows, which covers
						// rows 3 to 7.
						int verticalSpan = cell.RowIndex - start.RowIndex;
						PieceTable.MergeTableCellsVertically(start, partsCount + verticalSpan);
					}
				}
			}
		}
		protected internal virtual void InsertRows(TableRow row) {
			// Integer division of the height, shared by the original row and the rows inserted
			// below it.
			row.Height.Value = row.Height.Value / partsCount;
			for (int i = 0; i < partsCount - 1; i++) {
				PieceTable.InsertTableRowBelow(row, forceVisible);
			}
		}
		protected internal virtual void SplitMergedCellsVertically(TableCellCollection cellsInRow) {
			int endCellIndex = GetSelectedCellsEndIndex();
			for (int i = patternCell.IndexInRow; i <= endCellIndex; i++) {
				SplitMergedCellsVerticallyCore(cellsInRow[i]);
			}
		}
		/// <summary>
		/// columnsCount selected cells starting at the pattern cell; the last index is inclusive.
		/// </summary>
		protected internal virtual int GetSelectedCellsEndIndex() {
			return patternCell.IndexInRow + (columnsCount - 1);
		}
		/// <summary>
		/// When the merge group already holds exactly partsCount cells, every cell is unmerged.
		/// Otherwise every step-th cell restarts a group. Example: 6 cells and 3 parts give step 2,
		/// so cells 0, 2 and 4 restart, forming three groups of 2.
		/// </summary>
		protected internal virtual void SplitMergedCellsVerticallyCore(TableCell restartCell) {
			int columnIndex = TableCellVerticalBorderCalculator.GetStartColumnIndex(restartCell, false);
			List<TableCell> cells = TableCellVerticalBorderCalculator.GetVerticalSpanCells(restartCell, columnIndex, false);
			int count = cells.Count;
			if (count == partsCount) {
				for (int i = 0; i < count; i++) {
					cells[i].VerticalMerging = MergingState.None;
				}
				return;
			}
			int step = count / partsCount;
			for (int i = 0; i < count; i++) {
				if (i % step == 0)
					cells[i].VerticalMerging = MergingState.Restart;
			}
		}
	}
	#endregion
}
