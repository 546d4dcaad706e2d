/*
 * Column break at the start of a paragraph: makes the previous state continue in
 * ParagraphStartAfterBreak once the column is finalized, then handles the break as usual.
 */
namespace CYMENEX.IxriVik.Layout.Engine {
	using System;
	public class StateRowColumnBreakAtParagraphStart : StateRowColumnBreak {
		public StateRowColumnBreakAtParagraphStart(LineFormatter formatter, LineFormatterStateBase prevState) : base(formatter, prevState) {
		}
		public override FormatterState Type { get { return FormatterState.RowColumnBreakAtParagraphStart; } }
		public override FormatResult ContinueFormat() {
			// Set before the base call so the value is in place when FinishColumn runs.
			PrevState.StateAfterFinalizeColumn = FormatterState.ParagraphStartAfterBreak;
			return base.ContinueFormat();
		}
	}
}
