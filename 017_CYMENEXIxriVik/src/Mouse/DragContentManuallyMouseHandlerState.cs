/*
 * Drag state for manually handled drags; on start it runs the base start, then tells the
 * calculator an internal drag began.
 */
using DXDrawing = System.Drawing;
using CYMENEX.Portable.Input;

namespace CYMENEX.IxriVik.Mouse {
	public class DragContentManuallyMouseHandlerState : DragContentMouseHandlerStateBase {
		public DragContentManuallyMouseHandlerState(RichEditMouseHandler mouseHandler) : base(mouseHandler) { }
		public override void Start() {
			base.Start();
			Calculator.OnInternalDragStart();
		}
	}
}
