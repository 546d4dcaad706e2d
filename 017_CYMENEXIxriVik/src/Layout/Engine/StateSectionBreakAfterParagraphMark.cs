/*
 * Handles a section mark directly after a paragraph mark; ContinueFormat asserts it is at that
 * mark. If allowed, the section break box is appended to the previous row, that row's chosen
 * non-empty inner box range is widened by one, and a new row starts with the state set to Final.
 * Otherwise the current row is sized from the mark and the section is finalized there. Paragraph,
 * line, page and column finishes are not expected and only assert.
 */
namespace CYMENEX.IxriVik.Layout.Engine {
	using System.Diagnostics;
	#region StateSectionBreakAfterParagraphMark
	public class StateSectionBreakAfterParagraphMark : FormatterStartEndState {
		public StateSectionBreakAfterParagraphMark(LineFormatter formatter) : base(formatter) { }
		public override FormatterState Type { get { return FormatterState.SectionBreakAfterParagraphMark; } }
		protected override FormatResult FinishParagraph() {
			Debug.Assert(false);
			return FormatResult.Success;
		}
		protected override FormatResult FinishSection() {
			BoxInfo sectionMarkBoxInfo = CreateSectionMarkBoxInfo();
			if (RowsController.CanAddSectionBreakToPrevRow()) {
				RowsController.AddSectionBreakBoxToPrevRow(LineFormatter.sectionBox, sectionMarkBoxInfo);
				Row lastRow = RowsController.CurrentColumn.Rows.Last;
				if (lastRow.InnerBoxRanges != null) {
					int count = lastRow.InnerBoxRanges.Count;
					if (count > 0) {
						RowBoxRange lastNonEmptyBoxRange = null;
						// Left-to-right paragraphs take the last range holding boxes, while
						// right-to-left ones stop at the first. Example: counts 2, 0, 3 pick the
						// third range in LTR and the first in RTL.
						for (int i = 0; i < count; i++) {
							RowBoxRange boxRange = lastRow.InnerBoxRanges[i];
							if (boxRange.BoxCount > 0) {
								lastNonEmptyBoxRange = boxRange;
								if (lastRow.Paragraph.RightToLeft) {
									break; 
								}
							}
						}
						if (lastNonEmptyBoxRange != null)
							lastNonEmptyBoxRange.LastBoxIndex++;
					}
				}
				RowsController.CreateNewCurrentRow(CurrentRow, false);
				ChangeState(FormatterState.Final);
				return FormatResult.Success;
			}
			else {
				if (CurrentRow.Height == 0)
					RowsController.UpdateCurrentRowHeight(sectionMarkBoxInfo, RowBoxType.SectionBreak, false);
				ApplyParagraphMarkSize(sectionMarkBoxInfo);
				// Resets the flag once the break is placed in the current row.
				RowsController.ShouldAddSectionBreakToPrevRow = false;
				return FinalizeSection(sectionMarkBoxInfo);
			}
		}
		protected internal override FormatResult FinishLine(BoxInfo boxInfo) {
			Debug.Assert(false);
			return FormatResult.Success;
		}
		protected internal override FormatResult FinishPage(BoxInfo boxInfo) {
			Debug.Assert(false);
			return FormatResult.Success;
		}
		protected internal override FormatResult FinishColumn(BoxInfo boxInfo) {
			Debug.Assert(false);
			return FormatResult.Success;
		}
		public override FormatResult ContinueFormat() {
			Debug.Assert(Iterator.CurrentChar == FormatterHelper.sectionMark);
			return FinishSection();
		}
	}
	#endregion
}
