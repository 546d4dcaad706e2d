/*
 * Same dash-split behaviour, reported under its own state type for use after a floating object.
 */
namespace CYMENEX.IxriVik.Layout.Engine {
	using System;
	public class StateRowDashSplitAfterFloatingObject : StateRowDashSplit {
		public StateRowDashSplitAfterFloatingObject(LineFormatter formatter) : base(formatter) {
		}
		public override FormatterState Type { get { return FormatterState.RowDashSplitAfterFloatingObject; } }
	}
}
