/*
 * Represents cells inserted into one table row under change tracking, the mirror of the delete
 * case: accepting adds a history item for the row, first cell index and cell count to the document
 * history and executes it, while rejecting removes the inserted cells' range through DeleteRange.
 */
#region Using Directives

using System;
using CYMENEX.Office.Internal;
using CYMENEX.IxriVik.Model;
using CYMENEX.IxriVik.Model.History;
using CYMENEX.IxriVik.API.Native;

#endregion

namespace CYMENEX.IxriVik.Internal {
	public class TableCellInsertRevisionInfo : TableCellRevisionInfoBase {
		public TableCellInsertRevisionInfo(PieceTable pieceTable, string author, DateTime? dateTime, SingleTableRowCellInterval cellInterval)
			: base(pieceTable, author, dateTime, cellInterval) {
		}
		public override RevisionType RevisionType { get { return RevisionType.TableCellInsert; } }
		public override void Accept(RevisionInfoVisitor visitor) {
			visitor.Visit(this);
		}
		protected override void AcceptChangesCore() {
			TableCellInsertRevisionChangedHistoryItem historyItem = new TableCellInsertRevisionChangedHistoryItem(PieceTable);
			historyItem.TableRow = CellInterval.TableRow;
			historyItem.TableCellIndex = CellInterval.Start;
			historyItem.CellCount = CellInterval.Length;
			DocumentModel.History.Add(historyItem);
			historyItem.Execute();
		}
		protected override void RejectChangesCore() {
			DeleteRange();
		}
	}
}
