/*
 * Keeps selecting by table rows until asked to switch state, then hands the mouse handler a
 * line-based selection state built from the same initial box accessor and hit-test result.
 */
using System.Drawing;
using CYMENEX.IxriVik.Model;
using CYMENEX.IxriVik.Layout;

namespace CYMENEX.IxriVik.Mouse {
	#region ContinueSelectionByTableRowsAfterRowMouseHandlerState
	public class ContinueSelectionByTableRowsAfterRowMouseHandlerState : ContinueSelectionByTableRowsMouseHandlerStateBase {
		public ContinueSelectionByTableRowsAfterRowMouseHandlerState(RichEditMouseHandler mouseHandler, BoxAccessor initialBoxAccessor, RichEditHitTestResultCore initialHitTestResult, int nestingLevel)
			: base(mouseHandler, initialBoxAccessor, initialHitTestResult, nestingLevel) {
		}
		protected internal override void SwitchState(Point mousePosition) {
			// InitialBoxAccessor must actually be a RowBoxAccessor, or this cast throws
			// InvalidCastException.
			ContinueSelectionByLinesMouseHandlerState state = new ContinueSelectionByLinesMouseHandlerState(MouseHandler, (RowBoxAccessor)InitialBoxAccessor, InitialHitTestResult);
			MouseHandler.SwitchStateCore(state, mousePosition);
		}
	}
	#endregion
}
