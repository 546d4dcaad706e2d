/*
 * Accessibility object for an HtmlContentControl. It reports one child, role document. Each time
 * the child count changes, it adds a child accessible built for the control by
 * DxHtmlBaseAccessible.CreateDxHtmlAccessible and keeps it as RootAccessible. Dispose drops the
 * references to the control and to that root accessible.
 */
using CYMENEX.Accessibility;
using CYMENEX.Utils.Html;
using CYMENEX.Utils.Html.ViewInfo;
using CYMENEX.XtraEditors.ViewInfo;

namespace CYMENEX.XtraEditors {
	public class HtmlContentControlAccessible: BaseControlAccessible {
		HtmlContentControl HtmlContentControl;
		DxHtmlRootElement RootElement { get { return HtmlContentControl.Element; } }
		
		public BaseAccessible RootAccessible { get; protected set; }

		public HtmlContentControlAccessible(HtmlContentControl control): base(control) {
			HtmlContentControl = control;
		}

		protected override ChildrenInfo GetChildrenInfo() {
			return new ChildrenInfo() {
				["document"] = 1
			};
		}
		protected override void OnChildrenCountChanged() {
			base.OnChildrenCountChanged();
			AddChild(RootAccessible = DxHtmlBaseAccessible.CreateDxHtmlAccessible(HtmlContentControl, null));
		}
		public override void Dispose() {
			base.Dispose();
			HtmlContentControl = null;
			RootAccessible = null;
		}
	}
}
