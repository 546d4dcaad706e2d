/*
 * Handles a page-break box met while laying out a row. The state steps past the box and then takes
 * one of two paths. In the usual path the previous state sizes the row with the break and finishes
 * the page. If the next box is a paragraph or section mark that compatibility settings keep on the
 * same row, a page-break box is added to the row instead, and the state moves to one that handles
 * that mark. Inside a table the break is skipped and the previous state's type resumes. The
 * paragraph-start subclass first tells the previous state which state follows page finalization.
 */
namespace CYMENEX.IxriVik.Layout.Engine {
	#region Using Directives
	using System.Drawing;
	using CYMENEX.IxriVik.Model;
	#endregion
	#region StatePageBreakFormatter
	public class StateRowPageBreak : StateRowBreakBase {
		public StateRowPageBreak(LineFormatter formatter, LineFormatterStateBase prevState)
			: base(formatter, prevState) {
		}
		public override FormatterState Type { get { return FormatterState.RowPageBreak; } }
		public override FormatResult ContinueFormat() {
			if (RowsController.TablesController.IsInsideTable)
				return ContinueFormatInsideTable();
			else
				return ContinueFormatCore();
		}
		FormatResult ContinueFormatCore() {
			BoxInfo boxInfo = PrepareBoxInfo();
			Iterator.Next();
			CompatibilitySettings compatibilitySettings = Formatter.DocumentModel.CompatibilitySettings;
			// The paragraph-mark merge is not used for the document's last paragraph, so there the
			// break always finishes the page.
			if (Iterator.CurrentBox is ParagraphMarkBox && !compatibilitySettings.SplitPageBreakAndParagraphMark && !Iterator.Paragraph.IsLast)
				return AddPageBreakAndContinuePage(boxInfo, FormatterState.ParagraphMarkAfterPageBreak);
			if (Iterator.CurrentBox is SectionMarkBox && !compatibilitySettings.SplitPageBreakAndSectionBreak)
				return AddPageBreakAndContinuePage(boxInfo, FormatterState.SectionBreakAfterPageBreak);
			// The row height takes the break mark's size before FinishPage runs, so the page is
			// finished with the sized row.
			PrevState.ApplyPageBreakMarkSize(boxInfo);
			return PrevState.FinishPage(boxInfo);
		}
		protected internal override void ApplyParagraphMarkSize(BoxInfo boxInfo) {
			PrevState.ApplyParagraphMarkSize(boxInfo);
		}
		BoxInfo PrepareBoxInfo() {
			BoxInfo boxInfo = new BoxInfo();
			Box box = Iterator.CurrentBox;
			boxInfo.Box = box;
			boxInfo.StartPos = box.StartPos;
			boxInfo.EndPos = box.EndPos;
			boxInfo.Size = boxInfo.Box.Bounds.Size; 
			return boxInfo;
		}
		FormatResult AddPageBreakAndContinuePage(BoxInfo boxInfo, FormatterState nextState) {
			// The break box joins the current row and the page stays open; the next state handles
			// the mark that follows.
			RowsController.AddPageBreakBox(boxInfo);
			ChangeState(nextState);
			return FormatResult.Success;
		}
		FormatResult ContinueFormatInsideTable() {
			Iterator.Next();
			// Changes to the previous state's type, so the table row carries on as if the break
			// were not there.
			ChangeState(PrevState.Type);
			return FormatResult.Success;
		}
	}
	#region StateRowPageBreakAtParagraphStart
	public class StateRowPageBreakAtParagraphStart : StateRowPageBreak {
		public StateRowPageBreakAtParagraphStart(LineFormatter formatter, LineFormatterStateBase prevState)
			: base(formatter, prevState) {
		}
		public override FormatterState Type { get { return FormatterState.RowPageBreakAtParagraphStart; } }
		public override FormatResult ContinueFormat() {
			// Set before base.ContinueFormat, whose path can finish the page through PrevState.
			PrevState.StateAfterFinalizePage = FormatterState.ParagraphStartAfterBreak;
			return base.ContinueFormat();
		}
	}
	#endregion
	#endregion 
}
