/*
 * Lays out runs of spaces as space boxes. Any non-space character ends the run and picks the next
 * state. Inside a table the page and column break characters also end the run but lead back to
 * RowSpaces. Spaces are always accepted, so CanAddBox succeeds and the overfull handlers only
 * assert. The mark-size methods leave the row height unchanged and only assert that it is already
 * nonzero.
 */
namespace CYMENEX.IxriVik.Layout.Engine {
	using System.Diagnostics;
	#region StateRowSpacesFormatter
	public class StateRowSpaces : LineFormatterStateBase {
		public StateRowSpaces(LineFormatter formatter)
			: base(formatter) {
		}
		#region Properties
		public override FormatterState Type { get { return FormatterState.RowSpaces; } }
		protected override bool CanUseBox { get { return true; } }
		#endregion
		protected override void MeasureBoxContent(BoxInfo boxInfo) {
			Formatter.Measurer.MeasureSpaces(boxInfo);
		}
		protected override bool IsTerminatorChar(char ch) {
			return !FormatterHelper.IsCharSpace(ch) || ((ch == '\u000C' || ch == '\u000E') && RowsController.TablesController.IsInsideTable);
		}
		protected internal override void AddSuccess(BoxInfo boxInfo) {
			Formatter.ApproveFloatingObjects();
			RowsController.AddBox(ParagraphFormatterBase<ParagraphBoxIterator, LineFormatterStateBase, FormatterState>.GetSpaceBoxTemplate(boxInfo), boxInfo);
		}
		protected override FormatterState CalcNextState(char currentCharacter) {
			if (currentCharacter == '\t')
				return FormatterState.RowTab;
			if (currentCharacter == '\u000B')
				return FormatterState.RowLineBreak;
			if (currentCharacter == '\u000C') {
				if (RowsController.TablesController.IsInsideTable)
					return FormatterState.RowSpaces;
				if (!RowsController.SupportsBreakMarks)
					return FormatterState.RowLineBreak;
				return FormatterState.RowPageBreak;
			}
			if (currentCharacter == '\u000E') {
				if (RowsController.TablesController.IsInsideTable)
					return FormatterState.RowSpaces;
				if (!RowsController.SupportsBreakMarks)
					return FormatterState.RowLineBreak;
				return FormatterState.RowColumnBreak;
			}
			else
				if (currentCharacter == '\u0008')
					return GetStateForFloatingObjectMark(FormatterState.RowText);
				else
					if (FormatterHelper.IsCharDash(currentCharacter))
						return FormatterState.RowDash;
					else if (currentCharacter == '\uFFFC')
						return GetStateForOjectMark(FormatterState.RowText);
					else
						return FormatterState.RowText;
		}
		protected override FormatResult HorizontalOverfull(BoxInfo boxInfo) {
			Debug.Assert(false);
			return FormatResult.Success;
		}
		protected override FormatResult ColumnOverfull(CanFitCurrentRowToColumnResult canFit, BoxInfo boxInfo) {
			Debug.Assert(false);
			return FormatResult.Success;
		}
		protected override AddBoxResult CanAddBox(BoxInfo boxInfo) {
			return AddBoxResult.Success;
		}
		protected internal override void ApplyParagraphMarkSize(BoxInfo boxInfo) {
			Debug.Assert(CurrentRow.Height != 0);
		}
		protected internal override void ApplyLineBreakMarkSize(BoxInfo boxInfo) {
			Debug.Assert(CurrentRow.Height != 0);
		}
		protected internal override void ApplyPageBreakMarkSize(BoxInfo boxInfo) {
			Debug.Assert(CurrentRow.Height != 0);
		}
		protected internal override void ApplyColumnBreakMarkSize(BoxInfo boxInfo) {
			Debug.Assert(CurrentRow.Height != 0);
		}
		protected override bool ShouldChangeStateManually(ParagraphIteratorResult iteratorResult, char currentCharacter) {
			// At the iterator end the state is not changed here.
			return (!Iterator.IsEnd && IsTerminatorChar(currentCharacter));
		}
	}
	#endregion
}
