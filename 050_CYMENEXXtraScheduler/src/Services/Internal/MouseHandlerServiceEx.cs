/*
 * Extends the generic mouse handler service with double-click handling and a way to reset handler
 * state. Both are forwarded to the WinForms scheduler mouse handler passed to the constructor.
 */
using System.Windows.Forms;
using CYMENEX.Utils;
using CYMENEX.Services;
using CYMENEX.XtraScheduler.Native;
using CYMENEX.XtraScheduler.Drawing;
using CYMENEX.Portable.Input;
using CYMENEX.Services.Implementation;

namespace CYMENEX.XtraScheduler.Services.Internal {
	#region MouseHandlerServiceEx
	public class MouseHandlerServiceEx : MouseHandlerService, IMouseHandlerServiceEx, IMouseHandlerService, IMouseHandlerServiceStateSupport {
		public MouseHandlerServiceEx(WinFormsSchedulerMouseHandler handler) : base(handler) { }
		WinFormsSchedulerMouseHandler SchedulerMouseHandler {
			// The base class stores the handler under its general type; this cast recovers the
			// WinForms type given to the constructor.
			get { return (WinFormsSchedulerMouseHandler)Handler; }
		}
		#region IMouseHandlerServiceEx Members
		public virtual void OnMouseDoubleClick(PortableMouseEventArgs e) {
			SchedulerMouseHandler.OnMouseDoubleClick(e);
		}
		#endregion
		void IMouseHandlerServiceStateSupport.ResetMouseHandlerState() {
			SchedulerMouseHandler.SwitchToDefaultState();
		}
	}
	#endregion
}
