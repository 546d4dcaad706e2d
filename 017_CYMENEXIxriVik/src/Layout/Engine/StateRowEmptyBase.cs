/*
 * Picks the next formatter state for an empty row from the current character: text, spaces, dash,
 * leading tab, line, page or column break, inline object, horizontal line or floating object. A
 * paragraph or section mark run is finished directly. Each finish method first checks that the
 * current row fits the column. If it fits, the method finalizes, after sizing the row for the mark
 * in the paragraph and section cases; otherwise it rolls back to the row start with the fit
 * result. The mark-size methods set the row height for the matching RowBoxType and assert that the
 * row still has its default height unless it holds a numbering list box.
 */
using System.Diagnostics;
using DrawingObjectContainerRun = CYMENEX.IxriVik.Model.DrawingObjectContainerRun;

namespace CYMENEX.IxriVik.Layout.Engine {
	using System;
	public abstract class StateRowEmptyBase : LineFormatterStateBase {
		protected StateRowEmptyBase(LineFormatter formatter) : base(formatter) {
		}
		public override FormatResult ContinueFormat() {
			char ch = Iterator.CurrentChar;
			// '\r' finishes the paragraph only on a paragraph mark run; anywhere else it is
			// handled as text.
			if (ch == '\r') {
				if (Iterator.IsParagraphMarkRun())
					return FinishParagraph();
				ChangeState(FormatterState.RowWithTextOnly);
			}
			else if (ch == '\u001d') {
				if (Iterator.IsParagraphMarkRun())
					return FinishSection();
				ChangeState(FormatterState.RowWithTextOnly);
			}
			else if (FormatterHelper.IsCharSpace(ch))
				ChangeState(FormatterState.RowWithSpacesOnly);
			else if (FormatterHelper.IsCharDash(ch))
				ChangeState(FormatterState.RowWithDashOnly);
			else if (ch == '\t')
				ChangeState(FormatterState.RowFirstLeadingTab);
			else if (ch == '\v')
				ChangeState(FormatterState.RowLineBreak);
			else if (ch == '\f') {
				// A page break inside a table becomes a spaces-only row, without break-mark
				// support it becomes a line break, and otherwise it is a page break.
				if (RowsController.TablesController.IsInsideTable)
					ChangeState(FormatterState.RowWithSpacesOnly);
				else if (!RowsController.SupportsBreakMarks)
					ChangeState(FormatterState.RowLineBreak);
				else
					ChangeState(FormatterState.RowPageBreak);
			}
			else if (ch == '\u000e') {
				// A column break is mapped the same way: spaces-only inside a table, a line break
				// without break-mark support, otherwise a column break.
				if (RowsController.TablesController.IsInsideTable)
					ChangeState(FormatterState.RowWithSpacesOnly);
				else if (!RowsController.SupportsBreakMarks)
					ChangeState(FormatterState.RowLineBreak);
				else
					ChangeState(FormatterState.RowColumnBreak);
			}
			else if (ch == '\b') {
				// For '\b', inline drawing objects become a horizontal-line-only row for
				// horizontal rules, or an inline-object row otherwise. Non-inline ones go to the
				// floating object state, and a run that is not a drawing object is handled as
				// text.
				DrawingObjectContainerRun run = Iterator.CurrentRun as DrawingObjectContainerRun;
				if (run != null) {
					if (run.Inline) {
						if (run.ContainerProperties.HorizontalRule)
							ChangeState(FormatterState.RowWithHorizontalLineOnly);
						else
							ChangeState(FormatterState.RowWithInlineObjectOnly);
					}
					else
						ChangeState(FormatterState.FloatingObject);
				}
				else
					ChangeState(FormatterState.RowWithTextOnly);
			}
			else if (ch == '\uFFFC') {
				// GetStateForOjectMark chooses between the inline-object and text states for the
				// object replacement character.
				FormatterState newState = GetStateForOjectMark(FormatterState.RowWithInlineObjectOnly, FormatterState.RowWithTextOnly);
				ChangeState(newState);
			}
			else
				ChangeState(FormatterState.RowWithTextOnly);
			// The iterator is not advanced here; only the state has changed.
			return FormatResult.Success;
		}
		protected override FormatResult FinishParagraph() {
			BoxInfo boxInfo = CreateParagraphMarkBoxInfo();
			// FinalizeParagraph is passed as the FinalizeHandler, so paragraph and section marks
			// share the same fit-then-finalize path.
			return FinishParagraphCore(boxInfo, FinalizeParagraph);
		}
		protected override FormatResult FinishSection() {
			BoxInfo boxInfo = CreateSectionMarkBoxInfo();
			return FinishParagraphCore(boxInfo, FinalizeSection);
		}
		/// <summary>
		/// The mark's height is applied only after the row is known to fit. A failed fit rolls back
		/// without finalizing.
		/// </summary>
		FormatResult FinishParagraphCore(BoxInfo boxInfo, FinalizeHandler finalizeHandler) {
			CanFitCurrentRowToColumnResult canResult = CanFitCurrentRowToColumn(boxInfo);
			if (canResult == CanFitCurrentRowToColumnResult.RowFitted) {
				ApplyParagraphMarkSize(boxInfo);
				return finalizeHandler(boxInfo);
			}
			else
				return Formatter.RollbackToStartOfRow(canResult);
		}
		/// <summary>
		/// Virtual so that StateParagraphStart can treat flagged rows after nested tables as always
		/// fitting.
		/// </summary>
		protected virtual CanFitCurrentRowToColumnResult CanFitCurrentRowToColumn(BoxInfo boxInfo) {
			return RowsController.CanFitCurrentRowToColumn(boxInfo);
		}
		protected internal override void ApplyParagraphMarkSize(BoxInfo boxInfo) {
			// Rows flagged as the last invisible empty cell row after a nested table keep their
			// height and are not sized for the mark.
			if ((CurrentRow.ProcessingFlags & RowProcessingFlags.LastInvisibleEmptyCellRowAfterNestedTable) == 0) {
				// Expects either a numbering list box or an unchanged default row height. The only
				// other case allowed is a row with no boxes while the floating-objects horizontal
				// position controller is active.
				Debug.Assert(CurrentRow.NumberingListBox != null || (CurrentRow.NumberingListBox == null && (CurrentRow.Height == RowsController.DefaultRowHeight || (CurrentRow.Boxes.Count <= 0 && RowsController.HorizontalPositionController is FloatingObjectsCurrentHorizontalPositionController))));
				RowsController.UpdateCurrentRowHeight(boxInfo, RowBoxType.ParagraphMark, false);
			}
		}
		protected internal override void ApplyLineBreakMarkSize(BoxInfo boxInfo) {
			Debug.Assert(CurrentRow.NumberingListBox != null || (CurrentRow.NumberingListBox == null && CurrentRow.Height == RowsController.DefaultRowHeight));
			RowsController.UpdateCurrentRowHeight(boxInfo, RowBoxType.LineBreak, false);
		}
		protected internal override void ApplyPageBreakMarkSize(BoxInfo boxInfo) {
			Debug.Assert(CurrentRow.NumberingListBox != null || (CurrentRow.NumberingListBox == null && CurrentRow.Height == RowsController.DefaultRowHeight));
			RowsController.UpdateCurrentRowHeight(boxInfo, RowBoxType.PageBreak, false);
		}
		protected internal override void ApplyColumnBreakMarkSize(BoxInfo boxInfo) {
			Debug.Assert(CurrentRow.NumberingListBox != null || (CurrentRow.NumberingListBox == null && CurrentRow.Height == RowsController.DefaultRowHeight));
			RowsController.UpdateCurrentRowHeight(boxInfo, RowBoxType.ColumnBreak, false);
		}
		protected internal override FormatResult FinishLine(BoxInfo boxInfo) {
			// Line, page and column breaks repeat the same check: a fitting row is finalized for
			// its break kind; otherwise formatting rolls back to the start of the row.
			CanFitCurrentRowToColumnResult canResult = RowsController.CanFitCurrentRowToColumn(boxInfo);
			if (canResult == CanFitCurrentRowToColumnResult.RowFitted)
				return FinalizeLine(boxInfo);
			else
				return Formatter.RollbackToStartOfRow(canResult);
		}
		protected internal override FormatResult FinishPage(BoxInfo boxInfo) {
			CanFitCurrentRowToColumnResult canResult = RowsController.CanFitCurrentRowToColumn(boxInfo);
			if (canResult == CanFitCurrentRowToColumnResult.RowFitted)
				return FinalizePage(boxInfo);
			else
				return Formatter.RollbackToStartOfRow(canResult);
		}
		protected internal override FormatResult FinishColumn(BoxInfo boxInfo) {
			CanFitCurrentRowToColumnResult canResult = RowsController.CanFitCurrentRowToColumn(boxInfo);
			if (canResult == CanFitCurrentRowToColumnResult.RowFitted)
				return FinalizeColumn(boxInfo);
			else
				return Formatter.RollbackToStartOfRow(canResult);
		}
	}
}
