/*
 * Represents tracked merges and splits of table cells over a selection that may span several rows.
 * The shared base turns each row interval into one history item that is added to the document
 * history and executed, and the document range runs from the first paragraph of the first selected
 * cell to the last paragraph of the last. Merge and split swap roles: accepting a merge and
 * rejecting a split both clear the history items and then call MergeCells on the same intervals,
 * while the other two cases only clear them.
 */
#region Using Directives

using System;
using CYMENEX.Office.Internal;
using CYMENEX.IxriVik.Internal;
using CYMENEX.IxriVik.Commands;
using CYMENEX.IxriVik.Model;
using CYMENEX.IxriVik.Tables.Native;
using CYMENEX.IxriVik.Tables;
using CYMENEX.IxriVik.Model.History;
using CYMENEX.IxriVik.API.Native;

#endregion

namespace CYMENEX.IxriVik.Internal {
	public abstract class TableCellMergeSplitRevisionBase<TRevision> : ParagraphBasedRevisionInfo where TRevision : RevisionBase {
		protected TableCellMergeSplitRevisionBase(PieceTable pieceTable, string author, DateTime? dateTime, SelectedCellsCollection cellIntervals)
			: base(pieceTable, author, dateTime) {
			CellIntervals = cellIntervals;
		}
		#region Properties
		internal SelectedCellsCollection CellIntervals { get; }
		#endregion
		/// <summary>
		/// Each subclass supplies the history item type for its own revision kind.
		/// </summary>
		protected abstract TableCellRevisionChangeHistoryItemBase<TRevision> CreateHistoryItem();
		protected void DeleteRevisions() {
			// One history item per row, because every entry of CellIntervals covers cells of a
			// single row.
			for (int i = 0; i < CellIntervals.Count; i++) {
				SelectedCellsIntervalInRow cellInterval = CellIntervals[i];
				TableCellRevisionChangeHistoryItemBase<TRevision> historyItem = CreateHistoryItem();
				historyItem.TableRow = cellInterval.Row;
				historyItem.TableCellIndex = cellInterval.NormalizedStartCellIndex;
				// Normalized bounds are inclusive, so start 1 and end 3 give 3 cells.
				historyItem.CellCount = cellInterval.NormalizedEndCellIndex - cellInterval.NormalizedStartCellIndex + 1;
				DocumentModel.History.Add(historyItem);
				historyItem.Execute();
			}
		}
		protected override RunInfo CalculateRange() {
			// Spans from the first paragraph of the first row's start cell to the last paragraph
			// of the last row's end cell.
			return GetRangeCore(new ParagraphInterval(CellIntervals.NormalizedFirst.NormalizedStartCell.StartParagraphIndex, CellIntervals.NormalizedLast.NormalizedEndCell.EndParagraphIndex));
		}
	}
	public class TableCellMergeRevisionInfo : TableCellMergeSplitRevisionBase<TableCellMergeRevision> {
		public TableCellMergeRevisionInfo(PieceTable pieceTable, string author, DateTime? dateTime, SelectedCellsCollection cells)
			: base(pieceTable, author, dateTime, cells) {
		}
		public override RevisionType RevisionType { get { return RevisionType.TableCellMerge; } }
		public override void Accept(RevisionInfoVisitor visitor) {
			visitor.Visit(this);
		}
		protected override void AcceptChangesCore() {
			DeleteRevisions();
			// History items are created before MergeCells, while the cell indexes in CellIntervals
			// still refer to the unmerged cells.
			PieceTable.MergeCells(CellIntervals);
		}
		protected override void RejectChangesCore() {
			DeleteRevisions();
		}
		protected override TableCellRevisionChangeHistoryItemBase<TableCellMergeRevision> CreateHistoryItem() {
			return new TableCellsMergeRevisionChangedHistoryItem(PieceTable);
		}
	}
	public class TableCellSplitRevisionInfo : TableCellMergeSplitRevisionBase<TableCellSplitRevision> {
		public TableCellSplitRevisionInfo(PieceTable pieceTable, string author, DateTime? dateTime, SelectedCellsCollection cells)
			: base(pieceTable, author, dateTime, cells) {
		}
		public override RevisionType RevisionType { get { return RevisionType.TableCellSplit; } }
		public override void Accept(RevisionInfoVisitor visitor) {
			visitor.Visit(this);
		}
		protected override void AcceptChangesCore() {
			DeleteRevisions();
		}
		protected override void RejectChangesCore() {
			DeleteRevisions();
			// A split is undone by merging the selected cells back together, again after the
			// history items are built.
			PieceTable.MergeCells(CellIntervals);
		}
		protected override TableCellRevisionChangeHistoryItemBase<TableCellSplitRevision> CreateHistoryItem() {
			return new TableCellsSplitRevisionChangedHistoryItem(PieceTable);
		}
	}
}
