/*
 * Places the paragraph mark that follows a page break. When the current row has neither text nor
 * an inline object, the row must first fit the column, or formatting rolls back to the row start,
 * and then the row takes the mark's height. Rows that already hold content skip both steps. The
 * paragraph is then finalized, and CreateBoxInfo and Finalize are virtual so that subclasses can
 * supply another box or finalization.
 */
namespace CYMENEX.IxriVik.Layout.Engine {
	using System;
	public class StateParagraphMarkAfterPageBreak : FormatterStartEndState {
		public StateParagraphMarkAfterPageBreak(LineFormatter formatter) : base(formatter) {
		}
		public override FormatterState Type { get { return FormatterState.ParagraphMarkAfterPageBreak; } }
		protected override bool CanUseBox { get { return true; } }
		public override FormatResult ContinueFormat() {
			BoxInfo boxInfo = CreateBoxInfo();
			Row row = RowsController.CurrentRow;
			if (!row.ContainsText && !row.ContainsInlineObject) {
				CanFitCurrentRowToColumnResult canResult = RowsController.CanFitCurrentRowToColumn(boxInfo);
				if (canResult != CanFitCurrentRowToColumnResult.RowFitted)
					return Formatter.RollbackToStartOfRow(canResult);
			}
			ApplyParagraphMarkSize(boxInfo);
			return Finalize(boxInfo);
		}
		protected virtual BoxInfo CreateBoxInfo() {
			return CreateParagraphMarkBoxInfo();
		}
		protected virtual FormatResult Finalize(BoxInfo boxInfo) {
			return FinalizeParagraph(boxInfo);
		}
		protected internal override void ApplyParagraphMarkSize(BoxInfo boxInfo) {
			Row row = RowsController.CurrentRow;
			// Only a row without text or inline objects takes its height from the mark; a row with
			// content keeps its height.
			if (!row.ContainsText && !row.ContainsInlineObject)
				RowsController.UpdateCurrentRowHeight(boxInfo, RowBoxType.ParagraphMark, false);
		}
	}
}
