/*
 * Base formatter state for a row that so far holds only text. Characters are gathered as a word
 * until a terminator (space, tab, break, floating-object mark or dash) makes CalcNextState pick
 * the following state. Finishing a paragraph, section, line, page or column first sizes a
 * still-empty row from its mark. For line, page and column breaks it then adds the mark box,
 * approves floating objects and ends the row with RowEmpty as the next state. A word too wide for
 * the row is rolled back, tried at a soft hyphen, and otherwise handed to a hyphenation or split
 * state that subclasses may choose.
 */
namespace CYMENEX.IxriVik.Layout.Engine {
    using System;
    using System.Diagnostics;
    using CYMENEX.Office.Utils;

	#region StateRowWithTextOnlyBase
	public abstract class StateRowWithTextOnlyBase : LineFormatterStateBase {
		protected StateRowWithTextOnlyBase(LineFormatter formatter)
			: base(formatter) {
		}
		public override FormatterState StateAfterFloatingObject { get { return FormatterState.RowWithTextOnlyAfterFloatingObject; } }
		/// <summary>
		/// Subclasses override these three properties to send hyphenation, non-hyphenated splitting
		/// and trailing dashes to their own states.
		/// </summary>
		protected virtual FormatterState HyphenationState { get { return FormatterState.RowEmptyHyphenation; } }
		protected virtual FormatterState NoHyphenationNextState { get { return FormatterState.RowTextSplit; } }
		protected virtual FormatterState DashAfterTextState { get { return FormatterState.RowWithDashAfterTextOnly; } }
		protected override bool CanUseBox { get { return true; } }
		/// <summary>
		/// The inline-object mark is not in this list; ShouldChangeStateManually handles it
		/// separately.
		/// </summary>
		protected override bool IsTerminatorChar(char ch) {
			return FormatterHelper.IsCharSpace(ch) || ch == FormatterHelper.tab || ch == FormatterHelper.columnBreak || ch == FormatterHelper.pageBreak || ch == FormatterHelper.lineBreak || ch == FormatterHelper.floatingObjectMark || FormatterHelper.IsCharDash(ch);
		}
		protected internal override void AddSuccess(BoxInfo boxInfo) {
			AddTextBox(boxInfo);
		}
		/// <summary>
		/// Maps the character that stopped the word to the next state. Any other character is an
		/// internal error: it asserts in debug builds and calls the throw helper, and Final is
		/// returned only if that helper comes back.
		/// </summary>
		protected override FormatterState CalcNextState(char currentCharacter) {
			if (FormatterHelper.IsCharSpace(currentCharacter))
				return FormatterState.RowSpaces;
			else if (currentCharacter == FormatterHelper.tab)
				return FormatterState.RowTab;
			else if (FormatterHelper.IsCharDash(currentCharacter))
				return DashAfterTextState;
			else if (currentCharacter == FormatterHelper.lineBreak)
				return FormatterState.RowLineBreak;
			else if (currentCharacter == FormatterHelper.pageBreak) {
				// Inside a table, a page break is laid out like spaces. Without break-mark support
				// it becomes a line break.
				if (RowsController.TablesController.IsInsideTable)
					return FormatterState.RowSpaces;
				if (!RowsController.SupportsBreakMarks)
					return FormatterState.RowLineBreak;
				return FormatterState.RowPageBreak;
			}
			else if (currentCharacter == FormatterHelper.columnBreak) {
				// Column breaks follow the same order as page breaks: table first, then break-mark
				// support.
				if (RowsController.TablesController.IsInsideTable)
					return FormatterState.RowSpaces;
				if (!RowsController.SupportsBreakMarks)
					return FormatterState.RowLineBreak;
				return FormatterState.RowColumnBreak;
			}
			else if (currentCharacter == FormatterHelper.floatingObjectMark)
				return GetStateForFloatingObjectMark(FormatterState.RowSpaces);
			else if (currentCharacter == FormatterHelper.inlineObjectMark && Iterator.IsInlineObjectRun())
				return FormatterState.RowInlineObject;
			else if (currentCharacter == FormatterHelper.inlineObjectMark && Iterator.CurrentRun.Type == CYMENEX.IxriVik.Model.RunType.TextRun)
				return FormatterState.RowText;
			else if (currentCharacter == FormatterHelper.inlineObjectMark && (Iterator.CurrentRun.Type == CYMENEX.IxriVik.Model.RunType.ContentControlStartRun || Iterator.CurrentRun.Type == CYMENEX.IxriVik.Model.RunType.ContentControlEndRun))
				return FormatterState.RowText;
			Debug.Assert(false);
			Exceptions.ThrowInternalException();
			return FormatterState.Final;
		}
		protected override FormatResult FinishParagraph() {
			// The mark's size is applied before finalizing, so an empty row gets its height from
			// the paragraph mark.
			BoxInfo boxInfo = CreateParagraphMarkBoxInfo();
			ApplyParagraphMarkSize(boxInfo);
			return FinalizeParagraph(boxInfo);
		}
		protected override FormatResult FinishSection() {
			// A row that already holds boxes must have a height by now.
			Debug.Assert(CurrentRow.Boxes.Count <= 0 || CurrentRow.Height > 0);
			BoxInfo boxInfo = CreateSectionMarkBoxInfo();
			ApplyParagraphMarkSize(boxInfo);
			return FinalizeSection(boxInfo);
		}
		protected internal override FormatResult FinishLine(BoxInfo boxInfo) {
			Debug.Assert(CurrentRow.Boxes.Count <= 0 || CurrentRow.Height > 0);
			// An empty row has no height yet, so the line-break mark sets it before the break box
			// is added.
			if (CurrentRow.Boxes.Count <= 0)
				RowsController.UpdateCurrentRowHeight(boxInfo, RowBoxType.LineBreak, false);
			Formatter.RowsController.AddBox(LineFormatter.lineBreakBox, boxInfo);
			// Floating objects are approved after the break box is added and before the row ends;
			// page and column breaks keep the same order.
			Formatter.ApproveFloatingObjects();
			return EndRow(FormatterState.RowEmpty);
		}
		protected internal override FormatResult FinishPage(BoxInfo boxInfo) {
			Debug.Assert(CurrentRow.Boxes.Count <= 0 || CurrentRow.Height > 0);
			if (CurrentRow.Boxes.Count <= 0)
				RowsController.UpdateCurrentRowHeight(boxInfo, RowBoxType.PageBreak, false);
			Formatter.RowsController.AddPageBreakBox(boxInfo);
			Formatter.ApproveFloatingObjects();
			return EndPage(FormatterState.RowEmpty);
		}
		protected internal override FormatResult FinishColumn(BoxInfo boxInfo) {
			Debug.Assert(CurrentRow.Boxes.Count <= 0 || CurrentRow.Height > 0);
			if (CurrentRow.Boxes.Count <= 0)
				RowsController.UpdateCurrentRowHeight(boxInfo, RowBoxType.ColumnBreak, false);
			Formatter.RowsController.AddColumnBreakBox(boxInfo);
			Formatter.ApproveFloatingObjects();
			return EndColumn(FormatterState.RowEmpty);
		}
		/// <summary>
		/// The state is switched manually at a terminator when the iterator is not at its end. It
		/// is also switched for an inline object when the compatibility mode is newer than
		/// Word2003.
		/// </summary>
		protected override bool ShouldChangeStateManually(ParagraphIteratorResult iteratorResult, char currentCharacter) {
			return (!Iterator.IsEnd && IsTerminatorChar(currentCharacter)) || (IsInlineObject() && Formatter.DocumentModel.CompatibilitySettings.CompatibilityMode > CYMENEX.Office.Data.CompatibilityMode.Word2003);
		}
		/// <summary>
		/// For an empty row the mark alone decides the row height. Otherwise the base adjusts an
		/// existing height; the three methods below follow the same rule.
		/// </summary>
		protected internal override void ApplyParagraphMarkSize(BoxInfo boxInfo) {
			if (CurrentRow.Boxes.Count <= 0)
				RowsController.UpdateCurrentRowHeight(boxInfo, RowBoxType.ParagraphMark, false);
			else
				base.ApplyParagraphMarkSize(boxInfo);
		}
		protected internal override void ApplyLineBreakMarkSize(BoxInfo boxInfo) {
			if (CurrentRow.Boxes.Count <= 0)
				RowsController.UpdateCurrentRowHeight(boxInfo, RowBoxType.LineBreak, false);
			else
				base.ApplyLineBreakMarkSize(boxInfo);
		}
		protected internal override void ApplyPageBreakMarkSize(BoxInfo boxInfo) {
			if (CurrentRow.Boxes.Count <= 0)
				RowsController.UpdateCurrentRowHeight(boxInfo, RowBoxType.PageBreak, false);
			else
				base.ApplyPageBreakMarkSize(boxInfo);
		}
		protected internal override void ApplyColumnBreakMarkSize(BoxInfo boxInfo) {
			if (CurrentRow.Boxes.Count <= 0)
				RowsController.UpdateCurrentRowHeight(boxInfo, RowBoxType.ColumnBreak, false);
			else
				base.ApplyColumnBreakMarkSize(boxInfo);
		}
		/// <summary>
		/// When the row does not fit the column, the whole row is rolled back to its start instead
		/// of splitting it.
		/// </summary>
		protected override FormatResult ColumnOverfull(CanFitCurrentRowToColumnResult canFit, BoxInfo boxInfo) {
			return Formatter.RollbackToStartOfRow(canFit);
		}
		protected override AddBoxResult CanAddBox(BoxInfo boxInfo) {
			return CanAddBoxCore(boxInfo);
		}
		/// <summary>
		/// The word is rolled back and a soft-hyphen split is tried; if it succeeds, the row ends
		/// with a hyphen. Otherwise the word start is restored again and the word goes to the split
		/// or hyphenation state, depending on SuppressHyphenation.
		/// </summary>
		protected override FormatResult HorizontalOverfull(BoxInfo boxInfo) {
			Formatter.RollbackToStartOfWord();
			if (Formatter.TrySplitBySoftHyphen())
				return EndRowWithHyphen(FormatterState.RowEmpty);
			Formatter.RollbackToStartOfWord();
			if (Formatter.SuppressHyphenation)
				ChangeState(NoHyphenationNextState);
			else
				ChangeState(HyphenationState);
			return FormatResult.Success;
		}
		/// <summary>
		/// A word may be split across two rows when this row does not wrap around floating objects.
		/// With wrapping, it may be split only if there is one text area and the compatibility mode
		/// is older than Word2013.
		/// </summary>
		protected virtual bool CanSplitWordByTwoRows() {
			CurrentHorizontalPositionController positionController = RowsController.HorizontalPositionController;
			if (!positionController.ShouldWrapTextAroundFloatingObject(CurrentRow.Bounds))
				return true;
			return positionController.TextAreaCount == 1 && Formatter.DocumentModel.CompatibilitySettings.CompatibilityMode < CYMENEX.Office.Data.CompatibilityMode.Word2013;
		}
		/// <summary>
		/// After rolling back the word the row must be empty. It is moved down by one unit and the
		/// horizontal controller is told its height changed, so the next attempt sees the new
		/// position.
		/// </summary>
		protected virtual FormatResult RollbackAndMoveRowDownToWrapFloatingObjects() {
			Formatter.RollbackToStartOfWord();
			Debug.Assert(RowsController.CurrentRow.Boxes.Count == 0);
			RowsController.CurrentRow.MoveVertically(1);
			RowsController.HorizontalPositionController.OnCurrentRowHeightChanged(false);
			return FormatResult.Success;
		}
	}
	#endregion

}
