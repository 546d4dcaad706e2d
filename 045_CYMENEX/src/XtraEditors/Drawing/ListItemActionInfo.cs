/*
 * Describes one action shown on a list item. It wraps the item's view-info entry, exposes that
 * entry's index, object and text, and supplies the painter for the action, which defaults to
 * ListItemActionPainter.Default.
 */
using System;
using CYMENEX.Utils.Drawing;
using CYMENEX.Skins;
using CYMENEX.Skins.Utilities;
using CYMENEX.XtraEditors.ViewInfo;
using CYMENEX.XtraEditors.Drawing;
using CYMENEX.Utils;
namespace CYMENEX.XtraEditors.Drawing {
    public class ListItemActionInfo : ObjectInfoArgs {
        protected BaseListBoxViewInfo.ItemInfo info;
        public ListItemActionInfo(BaseListBoxViewInfo.ItemInfo info) : base() {
            this.info = info;
        }
        public int ItemIndex { get { return info.Index; } }
        public object Item { get { return info.Item; } }
        public string ItemText { get { return info.Text; } }
        public virtual ObjectPainter Painter { get { return ListItemActionPainter.Default; } }
    }
}
