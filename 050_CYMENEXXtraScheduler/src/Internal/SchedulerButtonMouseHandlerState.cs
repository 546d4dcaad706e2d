/*
 * Mouse state entered when a scheduler button is pressed. On mouse up it runs the button's click
 * only if the pointer is still over the same button view info, then always returns the mouse
 * handler to its default state.
 */
using CYMENEX.Portable.Input;
using CYMENEX.XtraScheduler.Buttons.Internal;
using CYMENEX.XtraScheduler.Native;

namespace CYMENEX.XtraScheduler.Internal {
	class SchedulerButtonMouseHandlerState : SchedulerMouseHandlerState {
		public SchedulerButtonMouseHandlerState(SchedulerMouseHandler mouseHandler, SchedulerButtonViewInfo buttonInfo)
			: base(mouseHandler) {
			PressedButtonInfo = buttonInfo;
		}
		SchedulerControl SchedulerControl { get { return (SchedulerControl)Control.Owner; } }
		SchedulerButtonViewInfo PressedButtonInfo { get; set; }
		public override void OnMouseUp(PortableMouseEventArgs e) {
			base.OnMouseUp(e);
			if(MouseHandler.CurrentHitInfo.ViewInfo == PressedButtonInfo)
				PressedButtonInfo.ProcessClick(SchedulerControl);
			MouseHandler.SwitchToDefaultState();
		}
		public override void Start() {
			base.Start();
		}
		public override void Finish() {
			base.Finish();
		}
	}
}
