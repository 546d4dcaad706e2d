/*
 * Keeps selecting by table rows until asked to switch state, then hands the mouse handler a
 * character-based selection state built from the same initial box accessor and hit-test result.
 */
using System.Drawing;
using CYMENEX.IxriVik.Model;
using CYMENEX.IxriVik.Layout;

namespace CYMENEX.IxriVik.Mouse {
	#region ContinueSelectionByTableRowsAfterCharactersMouseHandlerState
	public class ContinueSelectionByTableRowsAfterCharactersMouseHandlerState : ContinueSelectionByTableRowsMouseHandlerStateBase {
		public ContinueSelectionByTableRowsAfterCharactersMouseHandlerState(RichEditMouseHandler mouseHandler, BoxAccessor initialBoxAccessor, RichEditHitTestResultCore initialHitTestResult, int nestingLevel)
			: base(mouseHandler, initialBoxAccessor, initialHitTestResult, nestingLevel) {
		}
		/// <summary>
		/// The nesting level passed to the constructor is not forwarded; the character state gets
		/// only the handler and the initial box and hit test.
		/// </summary>
		protected internal override void SwitchState(Point mousePosition) {
			ContinueSelectionByCharactersMouseHandlerState state = new ContinueSelectionByCharactersMouseHandlerState(MouseHandler, InitialBoxAccessor, InitialHitTestResult);
			MouseHandler.SwitchStateCore(state, mousePosition);
		}
	}
	#endregion
}
