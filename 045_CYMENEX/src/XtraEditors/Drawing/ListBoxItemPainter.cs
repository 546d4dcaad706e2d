/*
 * Paints list box items in the plain, non-skin style. The item bar is filled with the item's paint
 * appearance, and search matches and highlighted text are drawn through the paint cache. Text
 * indent and padding come from the item's own Padding when it is set, or else from a fixed 2-pixel
 * default, and are scaled through the view info. Any non-empty item Padding overrides every
 * default here.
 */
using System.Drawing;
using System.Windows.Forms;
using CYMENEX.Skins;
using CYMENEX.Utils;
using CYMENEX.Utils.Drawing;
using CYMENEX.Utils.Paint;
namespace CYMENEX.XtraEditors.Drawing {
    public class ListBoxItemPainter : BaseListBoxItemPainter {
                public ListBoxItemPainter() { }
                protected internal override void DrawItemBar(ListBoxItemObjectInfoArgs e) {
            // Items backed by an HTML tile element get no background fill, but the focus rectangle
            // is still drawn for every item.
            if(e.TileItemInfo?.HtmlElement == null)
                e.PaintAppearance.FillRectangle(e.Cache, e.Bounds);
            DrawFocusRect(e);
        }
        protected override void DrawItemMatches(ListBoxItemObjectInfoArgs e, Rectangle textRect, StringFormat format, DisplayTextHighlightRangeArgs rangesInfo) {
            AppearanceDefault highLightAppearance = GetMatchedHtmlTextAppearance(e);
            e.Cache.Paint.DrawMultiColorString(e.Cache, textRect, e.ItemText, rangesInfo, e.PaintAppearance, format,
                highLightAppearance.ForeColor, highLightAppearance.BackColor, false);
        }
        protected override void DrawItemHighlight(ListBoxItemObjectInfoArgs e, Rectangle textRect, StringFormat format) {
            string text = GetHighlightText(e);
            Rectangle rect = CalcHighlightBounds(e, textRect, format, text);
            // The highlight is drawn inverted: the fore brush fills the rectangle and the text is
            // painted with the back brush.
            e.Cache.FillRectangle(e.PaintAppearance.GetForeBrush(e.Cache), rect);
            e.PaintAppearance.DrawString(e.Cache, text, rect, e.PaintAppearance.GetFont(),
                e.PaintAppearance.GetBackBrush(e.Cache), format);
        }
        protected override Rectangle CalcItemTextRectangle(ListBoxItemObjectInfoArgs e) {
            // The negative inflate trims the indent from both sides, so an indent of 2 turns X=10,
            // Width=100 into X=12, Width=96.
            return Rectangle.Inflate(e.TextRect, - GetHorzTextIndent(e), 0);
        }
        static readonly Padding DefaultItemPadding = new Padding(2);
        protected int GetHorzTextIndent(ListBoxItemObjectInfoArgs e) {
            // Padding.Horizontal is left plus right, so Padding(3) gives 6 before scaling.
            if(e.Padding != Padding.Empty) return e.ViewInfo.ScaleInteger(e.Padding.Horizontal);
            return e.ViewInfo.ScaleInteger(fHorzTextIndent);
        }
        private const int fHorzTextIndent = 2;
        public override int GetVertPadding(ListBoxItemObjectInfoArgs e) {
            if(e.Padding != Padding.Empty) return e.ViewInfo.ScaleInteger(e.Padding.Vertical);
            return e.ViewInfo.ScaleInteger(2);
        }
        protected internal override Padding GetItemPadding(ListBoxItemObjectInfoArgs e) {
            if(e.Padding == Padding.Empty) return e.ViewInfo.ScalePaddingInternal(DefaultItemPadding);
            return e.ViewInfo.ScalePaddingInternal(e.Padding);
        }
    }
}
