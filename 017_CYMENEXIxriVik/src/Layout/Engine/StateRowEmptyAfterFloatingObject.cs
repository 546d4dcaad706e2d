/*
 * Same behaviour as an empty row, reported under its own state type for use after a floating
 * object.
 */
namespace CYMENEX.IxriVik.Layout.Engine {
	using System;
	public class StateRowEmptyAfterFloatingObject : StateRowEmpty {
		public StateRowEmptyAfterFloatingObject(LineFormatter formatter) : base(formatter) {
		}
		public override FormatterState Type { get { return FormatterState.RowEmptyAfterFloatingObject; } }
	}
}
