/*
 * Represents cells deleted from one table row under change tracking: accepting removes the cells'
 * range through DeleteRange, while rejecting adds a history item holding the row, the first cell
 * index and the cell count to the document history and executes it.
 */
#region Using Directives

using System;
using CYMENEX.Office.Internal;
using CYMENEX.IxriVik.Model;
using CYMENEX.IxriVik.Model.History;
using CYMENEX.IxriVik.API.Native;
using CYMENEX.IxriVik.Fields;

#endregion

namespace CYMENEX.IxriVik.Internal {
	public class TableCellDeleteRevisionInfo : TableCellRevisionInfoBase {
		public TableCellDeleteRevisionInfo(PieceTable pieceTable, string author, DateTime? dateTime, SingleTableRowCellInterval cellInterval)
			: base(pieceTable, author, dateTime, cellInterval) {
		}
		public override RevisionType RevisionType { get { return RevisionType.TableCellDelete; } }
		public override void Accept(RevisionInfoVisitor visitor) {
			visitor.Visit(this);
		}
		protected override void AcceptChangesCore() {
			DeleteRange();
		}
		protected override void RejectChangesCore() {
			// Start and Length give the first cell and how many follow in this row.
			TableCellDeleteRevisionChangedHistoryItem historyItem = new TableCellDeleteRevisionChangedHistoryItem(PieceTable);
			historyItem.TableRow = CellInterval.TableRow;
			historyItem.TableCellIndex = CellInterval.Start;
			historyItem.CellCount = CellInterval.Length;
			DocumentModel.History.Add(historyItem);
			historyItem.Execute();
		}
	}
}
