/*
 * Connects an HTML rendering context to an owning control that implements IHtmlContentControl.
 * Element mouse, focus, blur and selection events are passed on to the owner, but only when it is
 * an HtmlContentControl. Most of these events then invalidate the owner so the HTML is repainted.
 * Cursor, skin provider, right-to-left state, event sender and container lookup all come from the
 * owner.
 */
using CYMENEX.Skins;
using CYMENEX.Utils.Html;
using CYMENEX.Utils.Html.Internal;
using System.Windows.Forms;

namespace CYMENEX.XtraEditors.Helpers {
	class ContentControlHtmlContext : DxHtmlContext {
		readonly IHtmlContentControl Owner;
		public ContentControlHtmlContext(IHtmlContentControl owner) {
			this.Owner = owner;
		}
		void Update() {
			// Passing true also invalidates the owner's child controls.
			Owner.Invalidate(true);
		}
		protected override object GetContainerCore() {
			// The owner must be a Control, or this cast throws; the container search starts at the
			// owner's parent, not the owner itself.
			return DxHtmlBinderHelper.FindContainer(((Control)Owner).Parent);
		}
		protected override object SenderCore {
			get { return Owner; }
		}
		public override ISkinProvider SkinProvider {
			get { return Owner.LookAndFeel; }
		}
		protected override void SetCursor(DxHtmlElementBase element) {
			Owner.Cursor = base.GetCursor(element);
		}
		protected override void RaiseMouseDownCore(DxHtmlElementMouseEventArgs e) {
			HtmlContentControl control = Owner as HtmlContentControl;
			if(control != null) control.RaiseElementMouseDown(e);
			Update();
		}
		protected override void RaiseMouseMoveCore(DxHtmlElementMouseEventArgs e) {
			// Move is forwarded without calling Update, so pointer movement inside an element does
			// not repaint.
			HtmlContentControl control = Owner as HtmlContentControl;
			if(control != null) control.RaiseElementMouseMove(e);
		}
		protected override void RaiseMouseOutCore(DxHtmlElementMouseEventArgs e) {
			HtmlContentControl control = Owner as HtmlContentControl;
			if(control != null) control.RaiseElementMouseOut(e);
			Update();
		}
		protected override void RaiseMouseOverCore(DxHtmlElementMouseEventArgs e) {
			HtmlContentControl control = Owner as HtmlContentControl;
			if(control != null) control.RaiseElementMouseOver(e);
			Update();
		}
		protected override void RaiseMouseUpCore(DxHtmlElementMouseEventArgs e) {
			HtmlContentControl control = Owner as HtmlContentControl;
			if(control != null) control.RaiseElementMouseUp(e);
			Update();
		}
		protected override void RaiseFocusCore(DxHtmlElementEventArgs e) {
			HtmlContentControl control = Owner as HtmlContentControl;
			if (control != null) {
				// Moves control focus to match the focused element, then announces it to
				// accessibility clients.
				control.CheckFocusControl(e.Element);
				control.NotifyAccessibilityClients(AccessibleEvents.Focus, e.Element);
			}
			Update();
		}
		protected override void RaiseBlurCore(DxHtmlElementEventArgs e) {
			Update();
		}
		protected override void RaiseLoadCore(DxHtmlElementEventArgs e) {
		}
		/// <summary>
		/// Double clicks are not forwarded to the owner at all.
		/// </summary>
		protected override void RaiseMouseDoubleClickCore(DxHtmlElementMouseEventArgs e) {
		}
		protected override void RaiseMouseClickCore(DxHtmlElementMouseEventArgs e) {
			HtmlContentControl control = Owner as HtmlContentControl;
			if(control != null) control.RaiseElementMouseClick(e);
		}
		protected override void OnSelectionChangedCallback(DxHtmlRootElement root) {
			HtmlContentControl control = Owner as HtmlContentControl;
			// Passing false invalidates the owner without its children, and this happens before
			// SelectedTextChanged is raised.
			Owner.Invalidate(false);
			if(control != null) control.RaiseSelectedTextChanged();
		}
		protected override void OnInvalidatedCallback(DxHtmlRootElement root) {
			Owner.Invalidate(true);
		}
		public override bool GetRightToLeft() { return Owner.IsRightToLeft; }
	}
}
