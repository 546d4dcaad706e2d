/*
 * Inserts an empty cell at the pattern cell's position and pushes the content of that column one
 * row down. ExecuteCore walks the rows from the last one up to the row just below the pattern
 * cell. For each row it pads a short row with extra cells, then runs the core command, which pairs
 * the cell with the cell at the same index in the row above. Once every row has been shifted, the
 * pattern cell's own content is deleted. The grid and column spans are then normalized, all inside
 * one history transaction.
 */
using CYMENEX.Office.History;
using CYMENEX.Utils;
namespace CYMENEX.IxriVik.Model {
	#region PieceTableInsertTableCellWithShiftToTheDownCommand
	public class PieceTableInsertTableCellWithShiftToTheDownCommand : PieceTableTableDocumentServerOwnerCommand {
		#region Fields
		readonly TableCell patternCell;
		readonly bool forceVisible;
		#endregion
		public PieceTableInsertTableCellWithShiftToTheDownCommand(PieceTable pieceTable, TableCell patternCell, bool forceVisible, Internal.IInnerRichEditDocumentServerOwner server)
			: base(pieceTable, server) {
			Guard.ArgumentNotNull(patternCell, "patternCell");
			this.patternCell = patternCell;
			this.forceVisible = forceVisible;
		}
		protected override bool SuppressTracking { get { return true; } }
		protected internal override void ExecuteCore() {
			using (HistoryTransaction transaction = new HistoryTransaction(DocumentModel.History)) {
				TableRowCollection rows = patternCell.Table.Rows;
				int startRowIndex = patternCell.Row.IndexInTable;
				int lastRowIndex = rows.Count - 1;
				int cellIndex = patternCell.IndexInRow;
				// Bottom-up order is required because each row takes over from the row above
				// before that row is itself overwritten. The pattern cell's row is never a target.
				// Example: rows 0..3 with the pattern in row 1 processes row 3, then row 2.
				for (int rowIndex = lastRowIndex; rowIndex > startRowIndex; rowIndex--) {
					TableRow row = rows[rowIndex];
					int currentRowLength = row.Cells.Count;
					TableRow prevRow = row.Previous;
					// The row above has no cell at this index, so there is nothing to shift into
					// this row and it is left as it is.
					if (cellIndex >= prevRow.Cells.Count)
						continue;
					// Pads the row so that cellIndex exists. Example: 2 cells and cellIndex 3
					// gives 3 - 2 + 1 = 2 new cells after the last one, each with the preferred
					// width of the previous row's last cell.
					if (cellIndex >= currentRowLength)
						InsertTableCells(row.LastCell, cellIndex - currentRowLength + 1, prevRow.LastCell.PreferredWidth);
					TableCell cell = row.Cells[cellIndex];
					PieceTableInsertTableCellWithShiftToTheDownCoreCommand command = new PieceTableInsertTableCellWithShiftToTheDownCoreCommand(PieceTable, cell);
					command.Execute();
				}
				// The pattern cell's content now lives one row lower, so clearing it leaves the
				// new empty cell in place.
				DeleteContentInPatternCell();
				patternCell.Table.NormalizeTableGrid();
				patternCell.Table.NormalizeCellColumnSpans();
			}
		}
		/// <summary>
		/// Each insertion adds a cell right after index cellIndex + i, so the next pass anchors on
		/// the cell just added and the new cells pile up after the original last cell.
		/// Normalization and property copying are switched off for each insert because the caller
		/// normalizes the whole table once at the end.
		/// </summary>
		protected internal virtual void InsertTableCells(TableCell patternCell, int insertedCellsCount, PreferredWidth width) {
			int cellIndex = patternCell.IndexInRow;
			TableCellCollection cells = patternCell.Row.Cells;
			for (int i = 0; i < insertedCellsCount; i++) {
				int index = cellIndex + i;
				PieceTableInsertTableCellToTheRight command = new PieceTableInsertTableCellToTheRight(PieceTable, cells[index], forceVisible, DocumentServer);
				command.CanNormalizeTable = false;
				command.CanCopyProperties = false;
				command.Execute();
				cells[index + 1].Properties.PreferredWidth.CopyFrom(width);
			}
		}
		protected internal virtual void DeleteContentInPatternCell() {
			RunInfo range = PieceTable.GetRunInfoByTableCell(patternCell);
			DocumentLogPosition startLogPosition = range.Start.LogPosition;
			// The length includes the end position itself (end - start + 1), so the whole run
			// range of the cell is removed.
			PieceTable.DeleteContent(startLogPosition, range.End.LogPosition - startLogPosition + 1, DeleteContentFlags.None);
		}
	}
	#endregion
	#region PieceTableInsertTableCellWithShiftToTheDownCoreCommand
	public class PieceTableInsertTableCellWithShiftToTheDownCoreCommand : PieceTableMergeTableCellsCommandBase {
		public PieceTableInsertTableCellWithShiftToTheDownCoreCommand(PieceTable pieceTable, TableCell cell)
			: base(pieceTable, cell) {
		}
		protected override bool SuppressTracking { get { return true; } }
		/// <summary>
		/// Returns the cell at the same index one row up. The outer command only runs this command
		/// when that row has a cell at this index.
		/// </summary>
		protected internal override TableCell CalculateNextCell() {
			return PatternCell.Table.Rows[PatternCell.Row.IndexInTable - 1].Cells[PatternCell.IndexInRow];
		}
		/// <summary>
		/// Only borders, shading and vertical alignment are taken from the upper cell; the other
		/// cell properties stay as they are.
		/// </summary>
		protected internal override void UpdateProperties(TableCell nextCell) {
			PatternCell.Properties.Borders.CopyFrom(nextCell.Properties.Borders);
			PatternCell.Properties.ShadingInfoIndex = nextCell.ShadingInfoIndex;
			PatternCell.Properties.VerticalAlignment = nextCell.VerticalAlignment;
		}
		/// <summary>
		/// Ignores both arguments and deletes the pattern cell's own selection range instead.
		/// </summary>
		protected internal override void DeleteTableCellWithContent(TableCell nextCell, SelectionRange deletingRange) {
			SelectionRange range = CalculateSelectionRange(PatternCell);
			PieceTable.DeleteContent(range.Start, range.Length, DeleteContentFlags.None);
		}
		/// <summary>
		/// Always forces deletion of the first paragraph and keeps the last one, whatever the
		/// caller passes.
		/// </summary>
		protected internal override void FixParagraphsInPatternCell(bool needDeleteFirstParagraphInCell, bool needDeleteLastParagraphInCell) {
			base.FixParagraphsInPatternCell(true, false);
		}
	}
	#endregion
}
