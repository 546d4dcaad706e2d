/*
 * Base for commands that add a cell next to every cell in a pattern cell's vertical merge group,
 * with the actual insertion left to the subclass's Modify. ExecuteCore finds the pattern cell's
 * grid column, walks up to the first cell of its merge group and gathers all vertically spanned
 * cells. It then calls Modify on each of them from the bottom up, copying properties and style
 * onto each new cell. Three flags, true by default, let callers that normalize on their own skip
 * table normalization, vertical-merge normalization or property copying. Integrity checks are off
 * during the edits.
 */
using System.Collections.Generic;
using CYMENEX.Office.History;
using CYMENEX.Utils;
using CYMENEX.IxriVik.Layout;
namespace CYMENEX.IxriVik.Model {
	#region PieceTableInsertTableCellBase
	public abstract class PieceTableInsertTableCellsBase : PieceTableTableDocumentServerOwnerCommand {
		#region Fields
		readonly TableCell patternCell;
		bool canNormalizeTable;
		bool canCopyProperties;
		bool canNormalizeVerticalMerging;
		bool forceVisible;
		#endregion
		protected PieceTableInsertTableCellsBase(PieceTable pieceTable, TableCell patternCell, bool forceVisible, Internal.IInnerRichEditDocumentServerOwner server)
			: base(pieceTable, server) {
			Guard.ArgumentNotNull(patternCell, "patternCell");
			this.patternCell = patternCell;
			this.canNormalizeTable = true;
			this.canCopyProperties = true;
			this.canNormalizeVerticalMerging = true;
			this.forceVisible = forceVisible;
		}
		#region Properties
		public TableCell PatternCell { get { return patternCell; } }
		protected internal bool CanNormalizeTable { get { return canNormalizeTable; } set { canNormalizeTable = value; } }
		protected internal bool CanCopyProperties { get { return canCopyProperties; } set { canCopyProperties = value; } }
		protected internal bool CanNormalizeVerticalMerging { get { return canNormalizeVerticalMerging; } set { canNormalizeVerticalMerging = value; } }
		protected bool ForceVisible { get { return forceVisible; } }
		protected override bool SuppressTracking { get { return true; } }
		#endregion
		protected internal override void ExecuteCore() {
			using (HistoryTransaction transaction = new HistoryTransaction(DocumentModel.History)) {
				Table table = PatternCell.Table;
				// The previous setting is saved and put back after the loop, so normalization runs
				// under the caller's setting rather than a forced one.
				bool saveSuppressIntegrityCheck = table.SuppressIntegrityCheck;
				table.SuppressIntegrityCheck = true;
				int patternCellCoumnIndex = table.GetCellColumnIndexConsiderRowGrid(PatternCell);
				TableCell firstCell = table.GetFirstCellInVerticalMergingGroup(PatternCell);
				List<TableCell> verticalSpan = TableCellVerticalBorderCalculator.GetVerticalSpanCells(firstCell, patternCellCoumnIndex, false);
				// Stays null unless one of the two normalization flags is set; every later use of
				// the helper is guarded by the same flags.
				NormalizeTableGridAfterInsertCellHelper helper = null;
				if (this.CanNormalizeTable || this.CanNormalizeVerticalMerging) {
					TableColumnWidthCalculator widthCalculator = new TableColumnWidthCalculator(table, DocumentServer);
					helper = new NormalizeTableGridAfterInsertCellHelper(table, verticalSpan, widthCalculator.GetTableGridColumns(), true, false);
				}
				int verticalSpanCount = verticalSpan.Count;
				// Runs from the last spanned cell upward, so inserting into lower rows does not
				// shift the rows still to be processed.
				for (int i = verticalSpanCount - 1; i >= 0; i--) {
					TableCell sourceCell = verticalSpan[i];
					if (this.CanNormalizeVerticalMerging)
						helper.NormalizeVerticalMerging(sourceCell);
					TableCell newCell = Modify(sourceCell);
					if (this.CanCopyProperties) {
						newCell.Properties.CopyFrom(sourceCell.Properties);
						newCell.StyleIndex = sourceCell.StyleIndex;
					}
				}
				table.SuppressIntegrityCheck = saveSuppressIntegrityCheck;
				if (this.CanNormalizeTable) {
					helper.NormalizeColumnSpans();
					NormalizeTableGridAfter(table);
					table.NormalizeCellColumnSpans();
					helper.NormalizeWidthAfter(table);
				}
			}
		}
		protected abstract TableCell Modify(TableCell cell);
		/// <summary>
		/// Trims every row so that all rows end at the same grid column, the smallest end found. A
		/// row's end is its last cell's end column plus GridAfter. Example: ends 5 and 7 give a
		/// minimum of 5, so the row ending at 7 has its GridAfter lowered by 2.
		/// </summary>
		protected internal virtual void NormalizeTableGridAfter(Table table) {
			int minGridAfter = int.MaxValue;
			TableRowCollection rows = table.Rows;
			int rowsCount = rows.Count;
			for (int i = 0; i < rowsCount; i++) {
				TableRow row = rows[i];
				int gridAfter = row.LastCell.GetEndColumnIndexConsiderRowGrid() + row.GridAfter;
				minGridAfter = Algorithms.Min(minGridAfter, gridAfter);
			}
			for (int i = 0; i < rowsCount; i++) {
				TableRow row = rows[i];
				int gridAfter = row.LastCell.GetEndColumnIndexConsiderRowGrid() + row.GridAfter;
				row.GridAfter = row.GridAfter - gridAfter + minGridAfter;
			}
		}
	}
	#endregion
}
