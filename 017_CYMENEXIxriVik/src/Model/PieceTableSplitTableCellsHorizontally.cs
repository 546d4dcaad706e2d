/*
 * Splits a cell into partsCount cells side by side. The preferred width of every cell in the
 * pattern cell's vertical span is divided by partsCount. Then partsCount - 1 cells are inserted to
 * the right of the pattern cell with normalization turned off. The integer-division remainder is
 * spread back one unit per cell, column spans are normalized through a helper built before any
 * change, and the grid is shrunk where possible.
 */
using System;
using System.Collections.Generic;
using CYMENEX.Office.History;
using CYMENEX.IxriVik.Layout;
namespace CYMENEX.IxriVik.Model {
	#region PieceTableSplitTableCellsHorizontally
	public class PieceTableSplitTableCellsHorizontally : PieceTableTableDocumentServerOwnerCommand {
		#region Fields
		readonly TableCell patternCell;
		readonly int partsCount;
		readonly bool forceVisible;
		#endregion
		public PieceTableSplitTableCellsHorizontally(PieceTable pieceTable, TableCell patternCell, int partsCount, bool forceVisible, Internal.IInnerRichEditDocumentServerOwner server)
			: base(pieceTable, server) {
			this.patternCell = patternCell;
			this.partsCount = partsCount;
			this.forceVisible = forceVisible;
		}
		protected override bool SuppressTracking { get { return true; } }
		protected internal override void ExecuteCore() {
			using (HistoryTransaction transaction = new HistoryTransaction(DocumentModel.History)) {
				int columnIndex = patternCell.GetStartColumnIndexConsiderRowGrid();
				List<TableCell> verticalSpan = TableCellVerticalBorderCalculator.GetVerticalSpanCells(patternCell, columnIndex, false);
				TableColumnWidthCalculator widthCalculator = new TableColumnWidthCalculator(patternCell.Table, DocumentServer);
				// Built before the widths change, so the helper works from the grid columns as
				// they were before the split.
				NormalizeTableGridAfterSplitCellHelper helper = new NormalizeTableGridAfterSplitCellHelper(patternCell.Table, verticalSpan, partsCount, widthCalculator.GetTableGridColumns(), true);
				// The original width is saved here because the loop below overwrites it.
				int width = patternCell.PreferredWidth.Value;
				int verticalSpanCount = verticalSpan.Count;
				for (int i = verticalSpanCount - 1; i >= 0; i--) {
					TableCell cell = verticalSpan[i];
					// Integer division: 100 split into 3 gives 33 for each part.
					cell.Properties.PreferredWidth.SetValue(cell.PreferredWidth.Type, cell.PreferredWidth.Value / partsCount);
				}
				for (int i = 0; i < partsCount - 1; i++) {
					// Each insertion targets the pattern cell, so the new cells end up at the
					// indexes right after it.
					PieceTableInsertTableCellToTheRight insertCellToTheRight = new PieceTableInsertTableCellToTheRight(PieceTable, patternCell, forceVisible, DocumentServer);
					insertCellToTheRight.CanNormalizeTable = false;
					insertCellToTheRight.CanNormalizeVerticalMerging = false;
					insertCellToTheRight.ExecuteCore();
				}
				NormalizeTableCellsWidth(width);
				helper.NormalizeColumnSpans();
				patternCell.Table.TryShrinkTableGrid();
			}
		}
		/// <summary>
		/// Gives back the units lost to integer division, one per cell starting at the pattern
		/// cell, and only in the pattern cell's row. Example: oldWidth 100 and 3 parts of 33 sum to
		/// 99, so delta is 1 and the first cell becomes 34.
		/// </summary>
		protected internal void NormalizeTableCellsWidth(int oldWidth) {
			int width = 0;
			int startIndex = patternCell.IndexInRow;
			int endIndex = startIndex + partsCount;
			TableCellCollection rowCells = patternCell.Row.Cells;
			for (int i = startIndex; i < endIndex; i++) {
				TableCell insertedCell = rowCells[i];
				width += insertedCell.PreferredWidth.Value;
			}
			int delta = oldWidth - width;
			System.Diagnostics.Debug.Assert(startIndex + delta <= endIndex);
			endIndex = startIndex + delta;
			for (int i = startIndex; i < endIndex; i++) {
				TableCell insertedCell = rowCells[i];
				insertedCell.Properties.PreferredWidth.SetValue(insertedCell.Properties.PreferredWidth.Type, insertedCell.PreferredWidth.Value + 1);
			}
		}
	}
	#endregion
}
