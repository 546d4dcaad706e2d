/*
 * Represents a tracked change of cell properties in one table row. Accepting adds a history item
 * for the row, first cell index and cell count to the document history and executes it. Rejecting
 * walks the cells from Start to End inclusive and copies each cell's saved properties back from
 * its properties-change revision.
 */
#region Using Directives

using System;

using CYMENEX.IxriVik.Model;
using CYMENEX.IxriVik.Model.History;

#endregion

namespace CYMENEX.IxriVik.Internal {
	public class TableCellPropertiesChangeRevisionInfo : TableCellRevisionInfoBase {
		public TableCellPropertiesChangeRevisionInfo(PieceTable pieceTable, string author, DateTime? dateTime, SingleTableRowCellInterval cellInterval)
			: base(pieceTable, author, dateTime, cellInterval) {
		}
		public override RevisionType RevisionType { get { return RevisionType.TableCellPropertiesChange; } }
		public override void Accept(RevisionInfoVisitor visitor) {
			visitor.Visit(this);
		}
		protected override void AcceptChangesCore() {
			TableCellPropertiesChangeRevisionChangedHistoryItem historyItem = new TableCellPropertiesChangeRevisionChangedHistoryItem(PieceTable);
			historyItem.TableRow = CellInterval.TableRow;
			historyItem.TableCellIndex = CellInterval.Start;
			historyItem.CellCount = CellInterval.Length;
			DocumentModel.History.Add(historyItem);
			historyItem.Execute();
		}
		protected override void RejectChangesCore() {
			TableCellCollection cells = CellInterval.TableRow.Cells;
			// End is inclusive, so the loop covers Length cells starting at Start.
			for (int i = CellInterval.Start; i <= CellInterval.End; i++) {
				TableCell cell = cells[i];
				TableCellPropertiesChangeRevision innerRevision = cell.InnerRevisions.PropertiesChangeRevision;
				// Each cell is restored from its own revision, so cells in one interval may return
				// to different values.
				cell.Properties.CopyFrom(innerRevision.Properties);
			}
		}
	}
}
