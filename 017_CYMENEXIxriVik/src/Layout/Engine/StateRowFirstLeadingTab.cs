/*
 * Handles the first tab at the start of a row. CanAddBox accepts the tab at the next tab stop with
 * no position check, and SwitchToNextState picks the state for the character that follows. Unlike
 * the general leading-tab state, another tab moves to RowLeadingTab, dashes move to
 * RowWithDashOnly, and text moves to RowWithTextOnlyAfterFirstLeadingTab.
 */
namespace CYMENEX.IxriVik.Layout.Engine {
	using System.Diagnostics;
	#region StateRowFirstLeadingTabFormatter
	public class StateRowFirstLeadingTab : StateRowLeadingTab {
		public StateRowFirstLeadingTab(LineFormatter formatter)
			: base(formatter) {
		}
		public override FormatterState Type { get { return FormatterState.RowFirstLeadingTab; } }
		/// <summary>
		/// A floating object returns to this same state, not to a separate after-floating-object
		/// state.
		/// </summary>
		public override FormatterState StateAfterFloatingObject { get { return FormatterState.RowFirstLeadingTab; } }
		protected internal override void SwitchToNextState() {
			FormatterState targetState;
			switch (Iterator.CurrentChar) {
				case ' ':
				case '\u2002':
				case '\u2003':
				case '\u200B':
					targetState = FormatterState.RowWithSpacesOnly;
					break;
				case '\t':
					targetState = FormatterState.RowLeadingTab;
					break;
				case '\u000B':
					targetState = FormatterState.RowLineBreak;
					break;
				case '-':
				case '\u2013':
				case '\u2014':
					targetState = FormatterState.RowWithDashOnly;
					break;
				case '\u000C':
					// Inside a table the break character counts as a space; outside, without
					// break-mark support, it becomes a line break.
					if (RowsController.TablesController.IsInsideTable)
						targetState = FormatterState.RowWithSpacesOnly;
					else
						if (!RowsController.SupportsBreakMarks)
							targetState = FormatterState.RowLineBreak;
						else
							targetState = FormatterState.RowPageBreak;
					break;
				case '\u000E':
					if (RowsController.TablesController.IsInsideTable)
						targetState = FormatterState.RowWithSpacesOnly;
					else
						if (!RowsController.SupportsBreakMarks)
							targetState = FormatterState.RowLineBreak;
						else
							targetState = FormatterState.RowColumnBreak;
					break;
				case '\r':
					// A paragraph-mark run leaves the state unchanged; any other '\r' is treated
					// as text.
					if (Iterator.IsParagraphMarkRun())
						return;
					targetState = FormatterState.RowWithTextOnlyAfterFirstLeadingTab;
					break;
				case '\u001D':
					if (Iterator.IsParagraphMarkRun())
						return;
					targetState = FormatterState.RowWithTextOnlyAfterFirstLeadingTab;
					break;
				case '\u0008':
					targetState = GetStateForFloatingObjectMark(FormatterState.RowWithTextOnly);
					break;
				default:
					targetState = FormatterState.RowWithTextOnlyAfterFirstLeadingTab;
					break;
			}
			ChangeState(targetState);
		}
		/// <summary>
		/// With no position check the tab is never rejected, so HorizontalOverfull is not expected
		/// and asserts in debug builds.
		/// </summary>
		protected override AddBoxResult CanAddBox(BoxInfo boxInfo) {
			CurrentTab = RowsController.GetNextTab(Formatter);
			return AddBoxResult.Success;
		}
		protected override FormatResult HorizontalOverfull(BoxInfo boxInfo) {
			Debug.Assert(false);
			return FormatResult.Success;
		}
	}
	#endregion
}
