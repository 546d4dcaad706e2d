/*
 * Closes a row that holds only a horizontal line. If the row has no height yet, it takes the last
 * box's height, pending floating objects are approved, and the row ends in the
 * RowWithHorizontalLineOnly state.
 */
using System.Diagnostics;

namespace CYMENEX.IxriVik.Layout.Engine {
	using System;
	public class StateHorizontalLine : StateRowInlineObject {
		public StateHorizontalLine(LineFormatter formatter)
			: base(formatter) {
		}
		public override FormatterState Type { get { return FormatterState.RowHorizontalLine; } }
		public override FormatResult ContinueFormat() {
			if (CurrentRow.Height == 0)
				SetCurrentRowHeightToLastBoxHeight();
			Formatter.ApproveFloatingObjects();
			return EndRow(FormatterState.RowWithHorizontalLineOnly);
		}
		protected override FormatResult HorizontalOverfull(BoxInfo boxInfo) {
			// Horizontal overflow is not expected in this state; outside debug builds it is
			// ignored and reported as Success.
			Debug.Assert(false);
			return FormatResult.Success;
		}
	}
}
