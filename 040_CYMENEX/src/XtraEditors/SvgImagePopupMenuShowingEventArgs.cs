/*
 * Popup-menu event data; handlers may swap the menu, move the point or clear Allow, while the item
 * stays fixed.
 */
using System;
using CYMENEX.Utils.Menu;

namespace CYMENEX.XtraEditors {
	public class SvgImagePopupMenuShowingEventArgs : EventArgs {
		public SvgImagePopupMenuShowingEventArgs(DXPopupMenu menu, SvgImageItem item, System.Drawing.Point point, bool allow) {
			Menu = menu;
			Item = item;
			Allow = allow;
			Point = point;
		}
		public DXPopupMenu Menu { get; set; }
		public SvgImageItem Item { get; }
		public System.Drawing.Point Point { get; set; }
		public bool Allow { get; set; }
	}
}
