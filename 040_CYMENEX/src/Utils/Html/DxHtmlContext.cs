/*
 * Adds cursor mapping through DXCursors and tooltip lookup to the base HTML context; SkinProvider
 * is null unless a subclass supplies one.
 */
using System.Drawing;
using System.Windows.Forms;
using CYMENEX.Skins;
using CYMENEX.Utils.Controls;
using CYMENEX.Utils.Html.Base;

namespace CYMENEX.Utils.Html
{
	public abstract class DxHtmlContext: DxHtmlContextBase {
		protected override Cursor GetCursor(DxHtmlElementBase element) {
			return DXCursors.GetCursor(base.GetCursor(element));
		}
		/// <summary>
		/// Prefers the handler's hovered hit info and hit-tests the point only when nothing is
		/// hovered; a tooltip is returned only for a non-empty title.
		/// </summary>
		public ToolTipControlInfo GetToolTipInfo(DxHtmlRootElement root, Point point) {
			DxHtmlHitInfo hitInfo = Handler.HoveredHitInfo;
			if(Handler.HoveredElement == null && root != null) {
				hitInfo = root.CalcHitInfo(point);
				DxHtmlElementBase element = hitInfo.Element;
			}
			
			if(hitInfo != null && !string.IsNullOrEmpty(hitInfo.Title))
				return new ToolTipControlInfo(hitInfo.Element, hitInfo.Title);
			return null;
		}

		public virtual ISkinProvider SkinProvider {
			get { return null; }
		}
	}
}
