/*
 * Mouse state that stops the click timer on entry, ignores pointer movement, and hands control
 * back to the default state when the button is released.
 */
using CYMENEX.Portable.Input;

namespace CYMENEX.SyvoRia.Mouse {
	public class EmptyMouseHandlerState : SpreadsheetMouseHandlerState {
		public EmptyMouseHandlerState(SpreadsheetMouseHandler mouseHandler) : base(mouseHandler) { }
		public override bool StopClickTimerOnStart { get { return true; } }
		public override void OnMouseUp(PortableMouseEventArgs e) {
			MouseHandler.SwitchToDefaultState();
		}
		public override void OnMouseMove(PortableMouseEventArgs e) { }
	}
}
