/*
 * Filters application messages for a popup tool window. Messages can be forwarded to a redirect
 * target, and the popup closes when the application deactivates, on a mouse move the window
 * permits, or on Escape. Its location is also kept in step when the main window or any ancestor of
 * the owner control moves or resizes. Forwarding runs before the normal handling of each message,
 * and a flag stops it from re-entering itself.
 */
using System;
using System.Windows.Forms;
using CYMENEX.XtraEditors.Controls;
using CYMENEX.Utils.Extensions;
using CYMENEX.Utils.Win.Hook;

namespace CYMENEX.Utils.Win {
	public class ToolWindowHookPopup : HookPopup, IMessageFilter {
		const int WM_MOVE = 0x0003;
		const int WM_SIZE = 0x0005;
		const int WM_ACTIVATEAPP = 0x001C;
		const int WM_WINDOWPOSCHANGED = 0x0047;
		const int WM_KEYDOWN = 0x0100;
		const int WM_MOUSEMOVE = 0x0200;
		static readonly IntPtr vk_Esc = new IntPtr(27);
		IMessageRedirector messageRouter;
		public ToolWindowHookPopup(BasePopupToolWindow toolWindow)
			: base(toolWindow) {
			this.messageRouter = toolWindow;
		}
		public BasePopupToolWindow ToolWindow { get { return (BasePopupToolWindow)Popup; } }
		protected override bool PreFilterMessageCore(int Msg, IntPtr HWnd, IntPtr WParam) {
			if(ToolWindow.AllowMessageRouting) {
				RouteMessage(Msg, HWnd, WParam);
			}
			switch(Msg) {
				case WM_ACTIVATEAPP:
					// A zero wParam means the application is being deactivated. The message is
					// never consumed and skips the base handling.
					OnActivateApp(WParam);
					return false;
				case WM_MOUSEMOVE:
					// The message is consumed only when the window allowed the move and the popups
					// were closed.
					if(OnWmMouseMove())
						return true;
					break;
				case WM_MOVE:
				case WM_SIZE:
				case WM_WINDOWPOSCHANGED:
					OnWindowPosChanged(HWnd);
					break;
				default:
					break;
			}
			return base.PreFilterMessageCore(Msg, HWnd, WParam);
		}
		protected virtual void OnActivateApp(IntPtr WParam) {
			if(WParam == IntPtr.Zero && ToolWindow.CloseOnOuterClick) ClosePopups();
		}
		protected virtual void OnWindowPosChanged(IntPtr hwnd) {
			if(hwnd == ProcessHelper.GetMainWindowHandle()) {
				ToolWindow.UpdateLocation(hwnd);
				return;
			}
			// Walks up the parent chain of the owner control and repositions when any ancestor
			// with a handle is the window that changed.
			for(Control c = ToolWindow.OwnerControl; c != null; c = c.Parent) {
				if(c.IsHandleCreated && hwnd == c.Handle) {
					ToolWindow.UpdateLocation(hwnd);
					return;
				}
			}
		}
		protected override bool AllowClosePopupOnDeactivation {
			get { return false; }
		}
		protected virtual bool OnWmMouseMove() {
			if(ToolWindow.AllowMouseMove(Control.MousePosition)) { 
				ClosePopups();
				return true;
			}
			return false;
		}
		protected virtual bool OnWmKeyDown(ref Message msg) {
			if(vk_Esc.Equals(msg.WParam) && ToolWindow.ShouldCloseOnEsc) {
				Popup.ClosePopup();
				return true;
			}
			return false;
		}
		protected virtual void RouteMessage(int Msg, IntPtr HWnd, IntPtr WParam) {
			// Forwards only while the tool window is the active form, and never re-enters while a
			// forwarded message is being sent.
			if(inRouting || Form.ActiveForm != ToolWindow)
				return;
			if(messageRouter.MessageTarget == null || !messageRouter.MessageTarget.IsHandleCreated || !messageRouter.AllowRedirect(Msg))
				return;  
			RouteMessageCore(messageRouter.MessageTarget, Msg, HWnd, WParam);
		}
		bool inRouting = false;
		void RouteMessageCore(Control target, int Msg, IntPtr HWnd, IntPtr WParam) {
			// The flag stops a message re-entering the filter during the synchronous send and
			// being forwarded again.
			inRouting = true;
			try {
				// Sends the message with an lParam built from the current mouse position rather
				// than the one in the original message.
				target.SendMessage(Msg, WParam, Control.MousePosition.LParamFromPoint());
			}
			finally {
				inRouting = false;
			}
		}
		/// <summary>
		/// Handles key messages only, closing the popup on Escape when allowed and consuming the
		/// key in that case.
		/// </summary>
		internal bool PreFilterMessage(ref Message msg) {
			switch(msg.Msg) {
				case WM_KEYDOWN:
					if(OnWmKeyDown(ref msg)) return true;
					break;
			}
			return false;
		}
		bool IMessageFilter.PreFilterMessage(ref Message msg) {
			return PreFilterMessage(ref msg);
		}
	}
}
