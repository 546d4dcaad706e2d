namespace CYMENEX.IxriVik.Layout.Engine {
	using System;
	public class StateParagraphStart : StateRowEmpty {
		public StateParagraphStart(LineFormatter formatter) : base(formatter) {
		}
		public override FormatterState Type { get { return FormatterState.ParagraphStart; } }
		public override FormatterState StateAfterFloatingObject { get { return FormatterState.ParagraphStartAfterFloatingObject; } }
		public override FormatResult ContinueFormat() {
			char ch = Iterator.CurrentChar;
			// Inside a table, or when break marks are unsupported, the break character falls
			// through to StateRowEmptyBase, which turns it into a spaces-only row or a line break.
			if ((ch == '\f' || ch == '\u000e') && !RowsController.TablesController.IsInsideTable && RowsController.SupportsBreakMarks) {
				RowsController.ResetSpacingBefore();
				if (ch == '\f')
					ChangeState(FormatterState.RowPageBreakAtParagraphStart);
				else
					ChangeState(FormatterState.RowColumnBreakAtParagraphStart);
				return FormatResult.Success;
			}
			InsertNumberingListBox();
			return base.ContinueFormat();
		}
		protected virtual void InsertNumberingListBox() {
			if (Iterator.Paragraph.IsInList())
				AddNumberingListBox();
		}
		protected override CanFitCurrentRowToColumnResult CanFitCurrentRowToColumn(BoxInfo boxInfo) {
			// A row flagged as the last invisible empty cell row after a nested table always
			// counts as fitted, and the rows controller is not asked.
			if ((RowsController.CurrentRow.ProcessingFlags & RowProcessingFlags.LastInvisibleEmptyCellRowAfterNestedTable) != 0)
				return CanFitCurrentRowToColumnResult.RowFitted;
			return base.CanFitCurrentRowToColumn(boxInfo);
		}
	}
}
