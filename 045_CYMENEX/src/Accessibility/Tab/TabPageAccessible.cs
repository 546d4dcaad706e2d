/*
 * Exposes an XtraTabPage to accessibility clients as a focusable pane named by the page's text.
 * Its client bounds come from the tab control that owned the page at construction, and a null page
 * reports Unavailable.
 */
using System.Drawing;
using System.Windows.Forms;
using CYMENEX.Utils.Accessibility;
using CYMENEX.XtraEditors;
using CYMENEX.XtraTab;

namespace CYMENEX.Accessibility.Tab {
	public class TabPageAccessible : XtraScrollableControlAccessible {
		IXtraTab tab;
		XtraTabPage page;
		public TabPageAccessible(XtraTabPage page) : base(page) {
			this.tab = page != null ? page.TabControl : null;
			this.page = page;
		}
		protected internal virtual XtraTabPage Page { get { return page; } }
		protected override AccessibleRole GetRole() {
			return AccessibleRole.Pane;
		}
		protected override string GetName() {
			return Page?.Text;
		}
		public override System.Drawing.Rectangle ClientBounds {
			get {
				// If the page had no tab control when this object was built, or that control has
				// no view info yet, the bounds are empty.
				if(tab == null || tab.ViewInfo == null)
					return Rectangle.Empty;
				return tab.ViewInfo.PageClientBounds;
			}
		}
		public override Control GetOwnerControl() {
			return Page;
		}
		protected override AccessibleStates GetState() {
			if(Page == null) return AccessibleStates.Unavailable;
			return AccessibleStates.Focusable;
		}
	}
}
