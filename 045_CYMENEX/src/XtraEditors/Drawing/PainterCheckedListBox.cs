/*
 * Paints checked list box items: the base painter draws each item, then the item's check box is
 * painted with the view info's check mark painter.
 */
using CYMENEX.Utils;
using CYMENEX.Utils.Drawing;
using CYMENEX.XtraEditors.ViewInfo;
using CYMENEX.XtraEditors.Drawing;
namespace CYMENEX.XtraEditors.Drawing {
    public class PainterCheckedListBox : BaseListBoxPainter {
        protected override void DrawItemCore(ControlGraphicsInfoArgs info, BaseListBoxViewInfo.ItemInfo itemInfo, ListBoxDrawItemEventArgs e) {
            base.DrawItemCore(info, itemInfo, e);
            // In template mode, items get no check box.
            if(e.ViewInfo.IsTemplateMode) return;
            CheckedListBoxViewInfo vi = (CheckedListBoxViewInfo)info.ViewInfo;
            ((CheckedListBoxViewInfo.CheckedItemInfo)itemInfo).CheckViewInfo.Paint(vi.CheckMarkPainter, info.Cache, e.Appearance);
        }
    }
}
