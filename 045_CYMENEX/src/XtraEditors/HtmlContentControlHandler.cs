/*
 * Forwards resize, mouse, scroll and keyboard input of an IHtmlContentControl to its Context
 * together with the root Element. It also adds control-level follow-up: invalidation on resize,
 * auto-scroll during content selection, and trying to show an in-place editor.
 */
namespace CYMENEX.XtraEditors {
	public class HtmlContentControlHandler {
		/// <summary>
		/// The last mouse-move args. OnScroll replays them so hover follows content moving under a
		/// still cursor, and OnMouseLeave clears them.
		/// </summary>
		System.Windows.Forms.MouseEventArgs mea;
		public HtmlContentControlHandler(IHtmlContentControl owner) {
			Owner = owner;
		}
		protected IHtmlContentControl Owner { get; }
		public void OnResize() {
			Owner.Context.OnResize(Owner.Element);
			Owner.Invalidate(true);
		}
		public void OnMouseMove(System.Windows.Forms.MouseEventArgs e) {
			Owner.Context.OnMouseMove(Owner.Element, e);
			// Auto-scroll runs toward the cursor while a content selection is in progress.
			if(Owner.Context.IsContentSelection) {
				Owner.ScrollInfo.RunAutoScroll(e.Location);
			}
			mea = e;
		}
		public void OnScroll() {
			if(Owner.Element == null) return;
			if(mea == null) return;
			Owner.Context.OnMouseMove(Owner.Element, mea);
		}
		public void OnMouseDown(System.Windows.Forms.MouseEventArgs e) {
			Owner.Context.OnMouseDown(Owner.Element, e);
			Owner.Context.CheckShowEditor(Owner.Element, true);
		}
		public void OnMouseUp(System.Windows.Forms.MouseEventArgs e) {
			// Auto-scroll is suspended before the context handles the release.
			if(Owner.Context.IsContentSelection) {
				Owner.ScrollInfo.SuspendAutoScroll();
			}
			Owner.Context.OnMouseUp(Owner.Element, e);
		}
		public void OnMouseLeave() {
			Owner.Context.OnMouseLeave();
			mea = null;
		}
		public void OnDialogKeyDown(System.Windows.Forms.KeyEventArgs ea) {
			OnKeyDown(ea, true);
		}
		public void OnKeyDown(System.Windows.Forms.KeyEventArgs ea, bool isDialogKey = false) {
			Owner.Context.OnKeyDown(Owner.Element, ea);
			if(isDialogKey) {
				// Only Tab and Shift+Tab, arriving as dialog keys, try to show an editor; this
				// passes false where mouse down passes true.
				if(ea.KeyData == System.Windows.Forms.Keys.Tab || ea.KeyData == (System.Windows.Forms.Keys.Shift | System.Windows.Forms.Keys.Tab))
					Owner.Context.CheckShowEditor(Owner.Element, false);
			}
		}
		public void OnKeyUp(System.Windows.Forms.KeyEventArgs ea) {
			Owner.Context.OnKeyUp(Owner.Element, ea);
		}
		public void OnKeyPress(System.Windows.Forms.KeyPressEventArgs ea) {
			Owner.Context.OnKeyPress(Owner.Element, ea);
		}
	}
}
