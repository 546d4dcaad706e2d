/*
 * Keeps selecting by table rows until asked to switch state, then hands the mouse handler a
 * paragraph-based selection state built from the same initial box accessor and hit-test result.
 */
using System.Drawing;
using CYMENEX.IxriVik.Model;
using CYMENEX.IxriVik.Layout;

namespace CYMENEX.IxriVik.Mouse {
	#region ContinueSelectionByTableRowsAfterParagraphsMouseHandlerState
	public class ContinueSelectionByTableRowsAfterParagraphsMouseHandlerState : ContinueSelectionByTableRowsMouseHandlerStateBase {
		public ContinueSelectionByTableRowsAfterParagraphsMouseHandlerState(RichEditMouseHandler mouseHandler, BoxAccessor initialBoxAccessor, RichEditHitTestResultCore initialHitTestResult, int nestingLevel)
			: base(mouseHandler, initialBoxAccessor, initialHitTestResult, nestingLevel) {
		}
		/// <summary>
		/// The nesting level is dropped here; the paragraph state receives only the handler and the
		/// initial box and hit test.
		/// </summary>
		protected internal override void SwitchState(Point mousePosition) {
			ContinueSelectionByParagraphsMouseHandlerState state = new ContinueSelectionByParagraphsMouseHandlerState(MouseHandler, InitialBoxAccessor, InitialHitTestResult);
			MouseHandler.SwitchStateCore(state, mousePosition);
		}
	}
	#endregion
}
