/*
 * Base for states that process a break mark for the state that came before them. It keeps that
 * previous state for subclasses and treats every character as a terminator. Its own finish methods
 * only assert, because subclasses such as the column break call the previous state's finish
 * methods instead.
 */
using CYMENEX.Office.Utils;

namespace CYMENEX.IxriVik.Layout.Engine {
	using System.Diagnostics;
	public abstract class StateRowBreakBase : FormatterStartEndState {
		readonly LineFormatterStateBase prevState;
		protected StateRowBreakBase(LineFormatter formatter, LineFormatterStateBase prevState) : base(formatter) {
			// A null previous state raises an argument exception through the helper.
			if (prevState == null)
				Exceptions.ThrowArgumentException("prevState", prevState);
			this.prevState = prevState;
		}
		protected LineFormatterStateBase PrevState { get { return prevState; } }
		protected override bool CanUseBox { get { return true; } }
		protected override FormatResult FinishParagraph() {
			Debug.Assert(false);
			return FormatResult.Success;
		}
		protected override FormatResult FinishSection() {
			Debug.Assert(false);
			return FormatResult.Success;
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
		protected override bool IsTerminatorChar(char ch) {
			return true;
		}
	}
}
