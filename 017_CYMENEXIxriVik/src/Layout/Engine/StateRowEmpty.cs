/*
 * Concrete state for a row with no content yet. StateRowEmptyBase chooses the next state from the
 * current character. This class fixes the state type and the follow-on state after a floating
 * object, accepts every box without appending it, and treats no character as a terminator. Adding
 * a box and both kinds of overflow only assert, because none of them is expected while the row is
 * empty.
 */
using System.Diagnostics;

namespace CYMENEX.IxriVik.Layout.Engine {
	using System;
	public class StateRowEmpty : StateRowEmptyBase {
		public StateRowEmpty(LineFormatter formatter) : base(formatter) {
		}
		public override FormatterState Type { get { return FormatterState.RowEmpty; } }
		public override FormatterState StateAfterFloatingObject { get { return FormatterState.RowEmptyAfterFloatingObject; } }
		protected internal override void AddSuccess(BoxInfo boxInfo) {
			Debug.Assert(false);
		}
		protected override FormatResult HorizontalOverfull(BoxInfo boxInfo) {
			Debug.Assert(false);
			return FormatResult.Success;
		}
		protected override FormatResult ColumnOverfull(CanFitCurrentRowToColumnResult canFit, BoxInfo boxInfo) {
			Debug.Assert(false);
			return FormatResult.Success;
		}
		protected override bool IsTerminatorChar(char ch) {
			return false;
		}
		/// <summary>
		/// Nothing is appended while the row is empty, and the row's content is left unchanged.
		/// </summary>
		protected override FormatResult AppendBox(BoxInfo boxInfo) {
			return FormatResult.Success;
		}
		protected override AddBoxResult CanAddBox(BoxInfo boxInfo) {
			return AddBoxResult.Success;
		}
	}
}
