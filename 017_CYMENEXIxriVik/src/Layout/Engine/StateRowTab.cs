/*
 * Handles a tab that follows row content. The next character picks the following state, as in the
 * leading-tab state, except that spaces go to RowSpaces. The row already has content and height,
 * so the finish methods finalize without a column fit check. The paragraph or section mark is
 * sized through ApplyParagraphMarkSize before finalizing.
 */
namespace CYMENEX.IxriVik.Layout.Engine {
	#region StateRowTabFormatter
	public class StateRowTab : StateRowTabBase {
		public StateRowTab(LineFormatter formatter)
			: base(formatter) {
		}
		public override FormatterState Type { get { return FormatterState.RowTab; } }
		public override FormatterState StateAfterFloatingObject { get { return FormatterState.RowTabAfterFloatingObject; } }
		protected internal override void SwitchToNextState() {
			FormatterState targetState;
			switch (Iterator.CurrentChar) {
				case ' ':
				case '\u2002':
				case '\u2003':
				case '\u200B':
					targetState = FormatterState.RowSpaces;
					break;
				case '\t':
					// Another tab stays in this state and starts the next tab stop.
					Formatter.StartNewTab();
					return;
				case '\u000B':
					targetState = FormatterState.RowLineBreak;
					break;
				case '\u000C':
					if (RowsController.TablesController.IsInsideTable)
						targetState = FormatterState.RowSpaces;
					else
						if (!RowsController.SupportsBreakMarks)
							targetState = FormatterState.RowLineBreak;
						else
							targetState = FormatterState.RowPageBreak;
					break;
				case '\u000E':
					if (RowsController.TablesController.IsInsideTable)
						targetState = FormatterState.RowSpaces;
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
			ApplyParagraphMarkSize(boxInfo);
			return FinalizeParagraph(boxInfo);
		}
		protected override FormatResult FinishSection() {
			BoxInfo boxInfo = CreateSectionMarkBoxInfo();
			ApplyParagraphMarkSize(boxInfo);
			return FinalizeSection(boxInfo);
		}
		protected internal override FormatResult FinishLine(BoxInfo boxInfo) {
			return FinalizeLine(boxInfo);
		}
		protected internal override FormatResult FinishPage(BoxInfo boxInfo) {
			return FinalizePage(boxInfo);
		}
		protected internal override FormatResult FinishColumn(BoxInfo boxInfo) {
			return FinalizeColumn(boxInfo);
		}
		/// <summary>
		/// Overfull: roll back to the start of the word and end the row, continuing in RowEmpty on
		/// the next row.
		/// </summary>
		protected override FormatResult HorizontalOverfull(BoxInfo boxInfo) {
			Formatter.RollbackToStartOfWord();
			return EndRow(FormatterState.RowEmpty);
		}
	}
	#endregion
}
