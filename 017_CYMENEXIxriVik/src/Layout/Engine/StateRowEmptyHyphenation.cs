namespace CYMENEX.IxriVik.Layout.Engine {
	using System.Diagnostics;
	using CYMENEX.Office.Utils;
	#region StateRowEmptyHyphenationFormatter
	public class StateRowEmptyHyphenation : LineFormatterStateBase {
		#region Fields
		/// <summary>
		/// Set when HorizontalOverfull has already ended the row itself, so CalcFinalState resumes
		/// with RowEmpty instead of choosing a state by character.
		/// </summary>
		bool switchToRowEmpty;
		#endregion
		public StateRowEmptyHyphenation(LineFormatter formatter)
			: base(formatter) {
		}
		#region Properties
		public override FormatterState Type { get { return FormatterState.RowEmptyHyphenation; } }
		public override FormatterState StateAfterFloatingObject { get { return FormatterState.RowEmptyHyphenationAfterFloatingObject; } }
		/// <summary>
		/// Iterator is the syllable iterator; Formatter.Iterator, used in HorizontalOverfull and
		/// FinishParagraph, is the main text iterator.
		/// </summary>
		public override ParagraphBoxIterator Iterator { get { return Formatter.SyllableIterator; } }
		protected virtual FormatterState NextState { get { return FormatterState.RowTextHyphenation; } }
		protected internal override FormatterState StateRowEmpty { get { return FormatterState.RowEmptyHyphenation; } }
		#endregion
		protected override bool IsTerminatorChar(char ch) {
			return (ch == '\u001F');
		}
		protected internal override void AddSuccess(BoxInfo boxInfo) {
			Formatter.ApproveFloatingObjects();
			AddTextBox(boxInfo);
		}
		protected override bool ShouldChangeStateManually(ParagraphIteratorResult iteratorResult, char currentCharacter) {
			return IsTerminatorChar(currentCharacter);
		}
		protected override FormatterState CalcNextState(char ch) {
			switch (ch) {
				case '\u001F':
					Iterator.Next();
					return NextState;
				default:
					return base.CalcNextState(ch);
			}
		}
		protected override FormatResult HorizontalOverfull(BoxInfo boxInfo) {
			SplitBoxResult splitBoxResult = SplitBox(boxInfo);
			// Only FailedHorizontalOverfull leaves nothing to add; any other split result means
			// part of the box fits and is added.
			bool isSplittedBox = splitBoxResult != SplitBoxResult.FailedHorizontalOverfull;
			if (isSplittedBox) {
				Formatter.ApproveFloatingObjects();
				AddTextBox(boxInfo);
			}
			// Syllables remain: end this row and restart in this same state on the next one.
			if (!IsHyphenationOfWordComplete())
				return EndRow(FormatterState.RowEmptyHyphenation);
			if (Formatter.Iterator.IsEnd)
				return FormatResult.Success;
			char currentChar = Formatter.Iterator.CurrentChar;
			if (currentChar == '\u000C') {
				return FormatResult.Success;
			}
			if (currentChar == '\u000E') {
				return FormatResult.Success;
			} else {
				if (currentChar != '\u000B' || splitBoxResult == SplitBoxResult.SuccessSuppressedHorizontalOverfull) {
					FormatResult result = RowsController.EndRow(Formatter);
					if (result != FormatResult.Success)
						return result;
					switchToRowEmpty = true;
				}
				return FormatResult.Success;
			}
		}
		protected bool IsHyphenationOfWordComplete() {
			return Iterator.IsEnd;
		}
		protected override FormatResult ColumnOverfull(CanFitCurrentRowToColumnResult canFit, BoxInfo boxInfo) {
			return Formatter.RollbackToStartOfRowCore(canFit, FormatterState.RowEmptyHyphenation);
		}
		protected override FormatResult FinishParagraph() {
			char currentChar = Formatter.Iterator.CurrentChar;
			// Main iterator at end: '\r' finishes the paragraph, anything else finishes the
			// section. The syllable iterator is cleared only when that succeeds.
			if (Formatter.Iterator.IsEnd) {
				Debug.Assert(CurrentRow.Height > 0);
				FormatResult result = currentChar == '\r' ? base.FinishParagraph() : base.FinishSection();
				if (result == FormatResult.Success)
					Formatter.ClearSyllableIterator();
				return result;
			} else {
				ChangeState(CalcFinalState(currentChar));
				Formatter.ClearSyllableIterator();
				return FormatResult.Success;
			}
		}
		private FormatterState CalcFinalState(char currentChar) {
			if (switchToRowEmpty)
				return FormatterState.RowEmpty;
			if (FormatterHelper.IsCharSpace(currentChar))
				return FormatterState.RowSpaces;
			if (currentChar == '\t')
				return FormatterState.RowTab;
			if (currentChar == '\u000B')
				return FormatterState.RowLineBreak;
			if (currentChar == '\u000C') {
				if (RowsController.TablesController.IsInsideTable)
					return FormatterState.RowSpaces;
				if (!RowsController.SupportsBreakMarks)
					return FormatterState.RowLineBreak;
				return FormatterState.RowPageBreak;
			}
			if (currentChar == '\u000E') {
				if (RowsController.TablesController.IsInsideTable)
					return FormatterState.RowSpaces;
				if (!RowsController.SupportsBreakMarks)
					return FormatterState.RowLineBreak;
				return FormatterState.RowColumnBreak;
			}
			if (currentChar == '\u0008') {
				return GetStateForFloatingObjectMark(FormatterState.RowWithTextOnly);
			}
			// Any character not listed above is passed to Exceptions.ThrowInternalException.
			Exceptions.ThrowInternalException();
			return FormatterState.Final;
		}
		/// <summary>
		/// The fit check here allows for a hyphen; CanAddBoxWithoutHyphen uses the plain check.
		/// </summary>
		protected override AddBoxResult CanAddBox(BoxInfo boxInfo) {
			return CanAddBoxWithHyphenCore(boxInfo);
		}
		protected override AddBoxResult CanAddBoxWithoutHyphen(BoxInfo boxInfo) {
			return CanAddBoxCore(boxInfo);
		}
	}
	#endregion
	#region StateRowEmptyHyphenationAfterFloatingObject
	public class StateRowEmptyHyphenationAfterFloatingObject : StateRowEmptyHyphenation {
		public StateRowEmptyHyphenationAfterFloatingObject(LineFormatter formatter)
			: base(formatter) {
		}
		public override FormatterState Type { get { return FormatterState.RowEmptyHyphenationAfterFloatingObject; } }
	}
	#endregion
}
