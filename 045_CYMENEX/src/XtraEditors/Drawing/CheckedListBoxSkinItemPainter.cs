/*
 * Skin item painter for checked list boxes that narrows each item's text rectangle by the skin
 * element's content margins.
 */
using System.Drawing;
using CYMENEX.Skins;
using CYMENEX.Utils;
using CYMENEX.Utils.Drawing;
using CYMENEX.XtraEditors.ViewInfo;
using CYMENEX.XtraEditors.Drawing;
namespace CYMENEX.XtraEditors.Drawing {
    public class CheckedListBoxSkinItemPainter : ListBoxSkinItemPainter {
        public CheckedListBoxSkinItemPainter() : base() { }
        protected override Rectangle CalcItemTextRectangle(ListBoxItemObjectInfoArgs e) {
            SkinPaddingEdges padding = GetSkinItemPadding(e.ViewInfo, false);
            Rectangle res = e.TextRect;
            // With Left 4 and padding.Width 8, a rectangle at X=10, Width=100 becomes X=14,
            // Width=92, and the height is kept.
            return new Rectangle(res.X + padding.Left, res.Y, res.Width - padding.Width, res.Height);
        }
    }
}
