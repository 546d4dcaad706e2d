/*
 * Applies keep-with-next flow control. When a paragraph starts in a column, the controller walks
 * back through the paragraphs that precede it and must stay with their successor, and it finds a
 * row to roll back to so they move together. Each step of ShouldApplyCore calls
 * ShouldApplyKeepWithNextCore. That method chooses the paragraph with FindParagraphToRollback,
 * chooses the row with FindRollbackRowIndex, and may cancel the whole rollback through
 * ShouldCancelKeepWithNext. The rollback stays on the current page.
 */
using System;
using System.Diagnostics;
using CYMENEX.Office.Utils;
using CYMENEX.IxriVik.Layout.TableLayout;
using CYMENEX.IxriVik.Model;
namespace CYMENEX.IxriVik.Layout.Engine {
	public class KeepWithNextController : FlowControlBaseController {
		public KeepWithNextController(ParagraphFormatter paragraphFormatter)
			: base(paragraphFormatter) {
		}
		protected override FlowControlRollbackPosition ShouldApplyCore(FlowControlCheckPosition position) {
			if (!DocumentModel.LayoutEngineOptions.KeepWithNextAllowed)
				return null;
			if (!position.IsFirstParagraphRow)
				return null;
			Column column = position.Column;
			int lastRowIndex = position.LastRowIndex;
			// A last row index past the column's rows means there is nothing earlier to keep with.
			if (lastRowIndex >= column.Rows.Count)
				return null;
			Paragraph paragraph = position.Paragraph;
			int orphanedObjectIndex = -1;
			int result = -1;
			// Each pass moves the paragraph to the one being rolled back and sets lastRowIndex to
			// the row just before its rollback row, so chains of keep-with-next paragraphs are
			// followed. Any cancel aborts the whole rollback.
			while (true) {
				ShouldApplyKeepWithNextResult res = ShouldApplyKeepWithNextCore(paragraph, position.Page, column, lastRowIndex);
				if (res == null)
					break;
				if (res.CancelKeepWithNext)
					return FlowControlRollbackPosition.Cancel();
				int rollbackRowIndex = res.RollbackRowIndex;
				paragraph = res.RollbackFrom;
				lastRowIndex = rollbackRowIndex - 1;
				// Only the first rollback row that contains orphaned objects is recorded
				// separately; every other hit overwrites result.
				if (res.ContainsOrphanedObject && orphanedObjectIndex < 0)
					orphanedObjectIndex = rollbackRowIndex;
				else
					result = rollbackRowIndex;
				// Row 0 has no earlier rows, so the walk stops there.
				if (res.RollbackRowIndex < 1)
					break;
			}
			if (result < 0 && orphanedObjectIndex < 0)
				return null;
			// The orphaned-object row wins when it is above 0 or when there is no plain result.
			// For example, an orphan at row 5 followed by a plain hit at row 2 gives 5, while an
			// orphan at row 0 with a plain hit at row 2 gives 2.
			if (orphanedObjectIndex > 0 || result < 0)
				result = orphanedObjectIndex;
			return CreateRollbackPosition(position.Page, position.Page, column, result);
		}
		/// <summary>
		/// Returns null when the last row belongs to the same paragraph, holds a column, page or
		/// section break, or belongs to a paragraph that does not keep with the next one.
		/// </summary>
		ShouldApplyKeepWithNextResult ShouldApplyKeepWithNextCore(Paragraph paragraph, Page page, Column column, int lastRowIndex) {
			Row lastRow = column.Rows[lastRowIndex];
			Paragraph lastRowParagraph = lastRow.Paragraph;
			if (lastRowParagraph == paragraph)
				return null;
			if ( (lastRow.ContainsColumnBreak || lastRow.ContainsPageBreak) || lastRow.ContainsSectionBreak)
				return null;
			ParagraphRollbackInfo rollbackInfo = FindParagraphToRollback(paragraph, lastRowParagraph);
			if (rollbackInfo == null || !rollbackInfo.KeepWithNext)
				return null;
			int rollbackRowIndex = FindRollbackRowIndex(column, rollbackInfo, lastRowIndex);
			if (ShouldCancelKeepWithNext(page, column, rollbackRowIndex))
				return new ShouldApplyKeepWithNextResult { CancelKeepWithNext = true };
			ShouldApplyKeepWithNextResult result = new ShouldApplyKeepWithNextResult {
				RollbackFrom = rollbackInfo.Paragraph,
				RollbackRowIndex = rollbackRowIndex
			};
			if (UseWord2010Behavior)
				result.ContainsOrphanedObject = Strategy.ContainsOrphanedObjects(page, column, rollbackRowIndex);
			return result;
		}
		/// <summary>
		/// A negative row always cancels. A row outside a table cancels only at row 0 when the
		/// strategy cannot roll back to the column start. A table row cancels under the same
		/// strategy condition when it is the first row of a top-level table that starts the content
		/// of its parent cell.
		/// </summary>
		bool ShouldCancelKeepWithNext(Page page, Column column, int rowIndex) {
			if (rowIndex < 0)
				return true;
			Row row = column.Rows[rowIndex];
			TableCellViewInfo firstCellInfo = row.GetCellViewInfo();
			if (firstCellInfo == null)
				return rowIndex == 0 && !Strategy.CanRollbackToStartOfColumn(page, column);
			TableViewInfo tableInfo = firstCellInfo.TableViewInfo;
			if (firstCellInfo.StartRowIndex == tableInfo.TopRowIndex &&
				tableInfo.FirstContentInParentCell &&
				rowIndex == firstCellInfo.GetFirstRowIndex(column) &&
				tableInfo.ParentTableCellViewInfo == null)
				return !Strategy.CanRollbackToStartOfColumn(page, column);
			return false;
		}
		/// <summary>
		/// Returns the paragraph's first row when rolling back to the paragraph start, for a
		/// vertically merged anchor, or with keep-lines-together. With widow and orphan control, a
		/// span under 3 rows returns the first row: first 4 and last 6 gives 4. Otherwise it
		/// returns last-1 so two lines move: first 4 and last 8 gives 7. Without any of these only
		/// the last row moves.
		/// </summary>
		int FindRollbackRowIndex(Column column, ParagraphRollbackInfo rollbackInfo, int paragraphLastRowIndex) {
			Paragraph rollbackParagraph = rollbackInfo.Paragraph;
			Paragraph anchorParagraph = GetNonContinueMergingCellParagraph(rollbackParagraph);
			// The anchor is null when every later cell in the row continues a vertical merge. The
			// assert checks this only in debug builds.
			System.Diagnostics.Debug.Assert(anchorParagraph != null);
			int paragraphFirstRowIndex = LineFormatter.FindParagraphFirstRow(column, anchorParagraph, paragraphLastRowIndex);
			if (rollbackInfo.RollbackToParagraphStart)
				return paragraphFirstRowIndex;
			if (rollbackParagraph != anchorParagraph)
				return paragraphFirstRowIndex;
			if (rollbackParagraph.KeepLinesTogether)
				return paragraphFirstRowIndex;
			if (rollbackParagraph.WidowOrphanControl) {
				if ((paragraphLastRowIndex - paragraphFirstRowIndex) < 3)
					return paragraphFirstRowIndex;
				return paragraphLastRowIndex - 1;
			}
			return paragraphLastRowIndex;
		}
		/// <summary>
		/// For a cell that continues a vertical merge, uses the first paragraph of the next cell to
		/// the right in the same row that does not continue a merge. It returns null if there is
		/// none.
		/// </summary>
		Paragraph GetNonContinueMergingCellParagraph(Paragraph paragraph) {
			TableCell cell = paragraph.GetCell();
			if (cell == null || cell.VerticalMerging != MergingState.Continue)
				return paragraph;
			int cellIndex = cell.IndexInRow;
			TableRow row = cell.Row;
			for (int i = cellIndex + 1; i < row.Cells.Count; i++) {
				TableCell nextCell = row.Cells[i];
				if (nextCell.VerticalMerging != MergingState.Continue)
					return PieceTable.Paragraphs[nextCell.StartParagraphIndex];
			}
			return null;
		}
		/// <summary>
		/// Outside a table, the last row's own paragraph is rolled back. Keep-with-next is forced
		/// false when that paragraph is not directly before the current one and is followed by a
		/// floating table wrapped around text. Inside tables, the choice narrows from the same cell
		/// to the whole table start, or to the first paragraph of the top-level row.
		/// </summary>
		ParagraphRollbackInfo FindParagraphToRollback(Paragraph paragraph, Paragraph lastRowParagraph) {
			if (paragraph.PageBreakBefore)
				return null;
			TableCell cell = lastRowParagraph.GetCell();
			if (cell == null) {
				if (paragraph.Index - 1 != lastRowParagraph.Index && IsFloatingTableAfterKeepWithNext(lastRowParagraph.Index))
					return new ParagraphRollbackInfo(lastRowParagraph, UseWord2010Behavior, KeepWithNextValue.False);
				return new ParagraphRollbackInfo(lastRowParagraph, UseWord2010Behavior, KeepWithNextValue.FromParagraph);
			}
			TableCell paragraphCell = paragraph.GetCell();
			if (paragraphCell != null) {
				Table paragraphTable = cell.Table;
				Table paragraphBeforeTable = paragraphCell.Table;
				// cell here belongs to the last row, so the range runs from that table's end
				// paragraph to the start of the current paragraph's table.
				if (paragraphTable != paragraphBeforeTable && !AllParagraphsHaveKeepWithNext(paragraphTable.EndParagraphIndex, paragraphBeforeTable.StartParagraphIndex))
					return null;
				Paragraph startCellParagraph = PieceTable.Paragraphs[paragraphCell.Row.FirstCell.StartParagraphIndex];
				if (startCellParagraph.PageBreakBefore)
					return null;
			}
			TableCell topCell = GetTopLevelCell(cell);
			if (!UseWord2010Behavior) {
				if (cell == paragraphCell)
					return new ParagraphRollbackInfo(lastRowParagraph, false, KeepWithNextValue.FromParagraph);
				if (topCell == paragraphCell) {
					Paragraph rowFirstParagraph = PieceTable.Paragraphs[cell.Row.FirstCell.StartParagraphIndex];
					if (rowFirstParagraph.KeepWithNext)
						return new ParagraphRollbackInfo(PieceTable.Paragraphs[cell.Table.StartParagraphIndex], true, KeepWithNextValue.True);
				}
			}
			Paragraph topLevelCellParagraph = PieceTable.Paragraphs[topCell.Row.FirstCell.StartParagraphIndex];
			return new ParagraphRollbackInfo(topLevelCellParagraph, true, KeepWithNextValue.FromParagraph);
		}
		/// <summary>
		/// Checks the paragraph just after the index for a floating table whose text wrapping is
		/// Around.
		/// </summary>
		bool IsFloatingTableAfterKeepWithNext(ParagraphIndex paragraphIndex) {
			Paragraph nextParagraph = PieceTable.Paragraphs[paragraphIndex + 1];
			TableCell nextCell = nextParagraph.GetCell();
			if (nextCell != null && nextCell.Table.TableProperties.FloatingPosition != null &&
				nextCell.Table.TableProperties.FloatingPosition.TextWrapping == TextWrapping.Around)
				return true;
			return false;
		}
		/// <summary>
		/// The range is half-open: from is checked and to is not.
		/// </summary>
		bool AllParagraphsHaveKeepWithNext(ParagraphIndex from, ParagraphIndex to) {
			for (ParagraphIndex i = from; i < to; i++)
				if (!PieceTable.Paragraphs[i].KeepWithNext)
					return false;
			return true;
		}
		/// <summary>
		/// Climbs through parent cells until it reaches the cell in the outermost table.
		/// </summary>
		TableCell GetTopLevelCell(TableCell cell) {
			TableCell result = cell;
			while (result.Table.ParentCell != null)
				result = result.Table.ParentCell;
			return result;
		}
		/// <summary>
		/// Rolling back for keep-with-next may never leave a table cell empty.
		/// </summary>
		protected override bool CanLeaveCellEmpty(TableCellViewInfo cellViewInfo) {
			return false;
		}
		protected override IFlowControlStrategy CreateStrategy() {
			return ParagraphFormatter.CreateKeepWithNextStrategy();
		}
		/// <summary>
		/// The outcome of one backward step. CancelKeepWithNext set means the other fields are
		/// unused.
		/// </summary>
		class ShouldApplyKeepWithNextResult {
			public Paragraph RollbackFrom { get; set; }
			public int RollbackRowIndex { get; set; }
			public bool CancelKeepWithNext { get; set; }
			public bool ContainsOrphanedObject { get; set; }
		}
		/// <summary>
		/// Holds the paragraph to roll back, whether to roll back to its start, and how
		/// KeepWithNext is decided.
		/// </summary>
		class ParagraphRollbackInfo {
			public ParagraphRollbackInfo(Paragraph paragraph, bool rollbackToParagraphStart, KeepWithNextValue keepWithNextValue) {
				Paragraph = paragraph;
				RollbackToParagraphStart = rollbackToParagraphStart; 
				KeepWithNextValue = keepWithNextValue;
			}
			KeepWithNextValue KeepWithNextValue { get; }
			public Paragraph Paragraph { get; }
			public bool RollbackToParagraphStart { get; }
			/// <summary>
			/// True and False are fixed values, while FromParagraph reads the paragraph's own
			/// property. Any other enum value throws an internal exception.
			/// </summary>
			public bool KeepWithNext {
				get {
					switch (KeepWithNextValue) {
						case KeepWithNextValue.True:
							return true;
						case KeepWithNextValue.False:
							return false;
						case KeepWithNextValue.FromParagraph:
							return Paragraph.KeepWithNext;
					}
					Exceptions.ThrowInternalException();
					return false;
				}
			}
		}
		enum KeepWithNextValue {
			True,
			False,
			FromParagraph
		}
	}
}
