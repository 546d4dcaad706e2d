/*
 * Holds the drawing arguments for one item of a border line style list. The view info, cache and
 * bounds, and the item data, are all handled by the base class.
 */
using CYMENEX.Utils;
using CYMENEX.Utils.Drawing;
using CYMENEX.XtraEditors.Drawing;
using CYMENEX.XtraEditors.Drawing.Native;
using CYMENEX.XtraEditors.ViewInfo;
using System.Drawing;
namespace CYMENEX.SyvoRia.Forms.Design {
	public class BorderLineStyleValueListBoxItemObjectInfoArgs : ListBoxItemObjectInfoArgs {
		public BorderLineStyleValueListBoxItemObjectInfoArgs(BaseListBoxViewInfo viewInfo, GraphicsCache cache, Rectangle bounds)
			: base(viewInfo, cache, bounds) {
		}
		public override void AssignFromItemInfo(BaseListBoxViewInfo.ItemInfo item) {
			base.AssignFromItemInfo(item);
		}
	}
}
