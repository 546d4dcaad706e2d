/*
 * Lays out tabs at the start of a row, before any text. Another tab restarts tab handling through
 * Formatter.StartNewTab. Spaces, breaks and floating objects go to their own states, and other
 * characters go to RowText. The row holds only tabs, so its height is still the default unless a
 * numbering list box set it. Each mark-size method therefore sets the height from the mark, and
 * each finish method checks that the row fits the column before finalizing, rolling back to the
 * row start if it does not.
 */
namespace CYMENEX.IxriVik.Layout.Engine {
	using System.Diagnostics;
	#region StateRowLeadingTabFormatter
	public class StateRowLeadingTab : StateRowTabBase {
		public StateRowLeadingTab(LineFormatter formatter)
			: base(formatter) {
		}
		public override FormatterState Type { get { return FormatterState.RowLeadingTab; } }
		public override FormatterState StateAfterFloatingObject { get { return FormatterState.RowLeadingTabAfterFloatingObject; } }
		protected internal override void SwitchToNextState() {
			FormatterState targetState;
			switch (Iterator.CurrentChar) {
				case ' ':
				case '\u2002':
				case '\u2003':
				case '\u200B':
					targetState = FormatterState.RowWithSpacesOnly;
					break;
				case '\t':
					// Stays in this state; the return skips the ChangeState call below.
					Formatter.StartNewTab();
					return;
				case '\u000B':
					targetState = FormatterState.RowLineBreak;
					break;
				case '\u000C':
					if (RowsController.TablesController.IsInsideTable)
						targetState = FormatterState.RowWithSpacesOnly;
					else
						if (!RowsController.SupportsBreakMarks)
							targetState = FormatterState.RowLineBreak;
						else
							targetState = FormatterState.RowPageBreak;
					break;
				case '\u000E':
					if (RowsController.TablesController.IsInsideTable)
						targetState = FormatterState.RowWithSpacesOnly;
					else
						if (!RowsController.SupportsBreakMarks)
							targetState = FormatterState.RowLineBreak;
						else
							targetState = FormatterState.RowColumnBreak;
					break;
				case '\r':
					// A paragraph-mark run leaves the state unchanged; otherwise '\r' is treated
					// as text.
					if (Iterator.IsParagraphMarkRun())
						return;
					targetState = FormatterState.RowText;
					break;
				case '\u001D':
					if (Iterator.IsParagraphMarkRun())
						return;
					targetState = FormatterState.RowText;
					break;
				case '\u0008':
					targetState = GetStateForFloatingObjectMark(FormatterState.RowText);
					break;
				default:
					targetState = FormatterState.RowText;
					break;
			}
			ChangeState(targetState);
		}
		protected override FormatResult FinishParagraph() {
			BoxInfo boxInfo = CreateParagraphMarkBoxInfo();
			return FinishParagraphCore(boxInfo, FinalizeParagraph);
		}
		protected override FormatResult FinishSection() {
			BoxInfo boxInfo = CreateSectionMarkBoxInfo();
			return FinishParagraphCore(boxInfo, FinalizeSection);
		}
		/// <summary>
		/// Shared by the paragraph and section finish: size the row from the mark, check the column
		/// fit with that mark, then run the given finalize handler.
		/// </summary>
		FormatResult FinishParagraphCore(BoxInfo boxInfo, FinalizeHandler finalizeHandler) {
			ApplyParagraphMarkSize(boxInfo);
			CanFitCurrentRowToColumnResult fitResult = RowsController.CanFitCurrentRowToColumn(boxInfo);
			if (fitResult != CanFitCurrentRowToColumnResult.RowFitted)
				return Formatter.RollbackToStartOfRow(fitResult);
			finalizeHandler(boxInfo);
			return FormatResult.Success;
		}
		protected internal override void ApplyParagraphMarkSize(BoxInfo boxInfo) {
			// Before sizing, the row height must still be the default unless a numbering list box
			// is present.
			Debug.Assert(this.CurrentRow.NumberingListBox != null || CurrentRow.Height == RowsController.DefaultRowHeight);
			RowsController.UpdateCurrentRowHeight(boxInfo, RowBoxType.ParagraphMark, false);
		}
		protected internal override FormatResult FinishLine(BoxInfo boxInfo) {
			// Line, page and column finishes share the same pattern: a fit check with the mark's
			// box info, then either a rollback or the matching finalize call.
			CanFitCurrentRowToColumnResult fitResult = RowsController.CanFitCurrentRowToColumn(boxInfo);
			if (fitResult != CanFitCurrentRowToColumnResult.RowFitted)
				return Formatter.RollbackToStartOfRow(fitResult);
			else
				return FinalizeLine(boxInfo);
		}
		protected internal override FormatResult FinishPage(BoxInfo boxInfo) {
			CanFitCurrentRowToColumnResult fitResult = RowsController.CanFitCurrentRowToColumn(boxInfo);
			if (fitResult != CanFitCurrentRowToColumnResult.RowFitted)
				return Formatter.RollbackToStartOfRow(fitResult);
			else
				return FinalizePage(boxInfo);
		}
		protected internal override FormatResult FinishColumn(BoxInfo boxInfo) {
			CanFitCurrentRowToColumnResult fitResult = RowsController.CanFitCurrentRowToColumn(boxInfo);
			if (fitResult != CanFitCurrentRowToColumnResult.RowFitted)
				return Formatter.RollbackToStartOfRow(fitResult);
			else
				return FinalizeColumn(boxInfo);
		}
		protected  internal override void ApplyLineBreakMarkSize(BoxInfo boxInfo) {
			Debug.Assert(this.CurrentRow.NumberingListBox != null || CurrentRow.Height == RowsController.DefaultRowHeight);
			RowsController.UpdateCurrentRowHeight(boxInfo, RowBoxType.LineBreak, false);
		}
		protected  internal override void ApplyPageBreakMarkSize(BoxInfo boxInfo) {
			Debug.Assert(this.CurrentRow.NumberingListBox != null || CurrentRow.Height == RowsController.DefaultRowHeight);
			RowsController.UpdateCurrentRowHeight(boxInfo, RowBoxType.PageBreak, false);
		}
		protected  internal override void ApplyColumnBreakMarkSize(BoxInfo boxInfo) {
			Debug.Assert(this.CurrentRow.NumberingListBox != null || CurrentRow.Height == RowsController.DefaultRowHeight);
			RowsController.UpdateCurrentRowHeight(boxInfo, RowBoxType.ColumnBreak, false);
		}
		/// <summary>
		/// Overfull: roll back to the word start and give the row the last box height. If the row
		/// fits the column, end it. Then check the new empty row as well, and return
		/// MoveToNextColumn if that row does not fit.
		/// </summary>
		protected override FormatResult HorizontalOverfull(BoxInfo boxInfo) {
			Formatter.RollbackToStartOfWord();
			SetCurrentRowHeightToLastBoxHeight();
			CanFitCurrentRowToColumnResult result = RowsController.CanFitCurrentRowToColumn();
			if (result != CanFitCurrentRowToColumnResult.RowFitted)
				return Formatter.RollbackToStartOfRow(result);
			FormatResult formatResult = EndRow(FormatterState.RowEmpty);
			if (formatResult != FormatResult.Success)
				return formatResult;
			if (RowsController.CanFitCurrentRowToColumn() != CanFitCurrentRowToColumnResult.RowFitted)
				return FormatResult.MoveToNextColumn;
			return FormatResult.Success;
		}
	}
	#endregion
}
