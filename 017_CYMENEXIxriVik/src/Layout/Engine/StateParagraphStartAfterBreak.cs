/*
 * Paragraph start after a break: runs the rows controller's deferred paragraph-begin step, then
 * carries on as an ordinary paragraph start.
 */
namespace CYMENEX.IxriVik.Layout.Engine {
	using System;
	public class StateParagraphStartAfterBreak : StateParagraphStart {
		public StateParagraphStartAfterBreak(LineFormatter formatter) : base(formatter) {
		}
		public override FormatterState Type { get { return FormatterState.ParagraphStartAfterBreak; } }
		public override FormatResult ContinueFormat() {
			RowsController.OnDeferredBeginParagraph();
			return base.ContinueFormat();
		}
	}
}
