/*
 * Paints list box items from a skin element looked up by name in the look-and-feel's common skin,
 * and falls back to plain appearance fills when skin backgrounds are not allowed. The skin,
 * element name and product id come from virtual methods, so a subclass that overrides them changes
 * the margin, color and SVG palette queries together. Content margins shape text rectangles and
 * item padding unless the item has its own Padding. Fore colors resolve from element color
 * properties first, then the element's state colors, then its base color.
 */
using CYMENEX.XtraEditors.ViewInfo;
using System.Windows.Forms;
using System.Drawing;
using CYMENEX.Skins;
using CYMENEX.Utils.Drawing;
using CYMENEX.LookAndFeel;
using CYMENEX.Utils;
using CYMENEX.Utils.DPI;
using CYMENEX.Utils.Paint;
using CYMENEX.Utils.Design;
using CYMENEX.Utils.Svg;
namespace CYMENEX.XtraEditors.Drawing {
    public class ListBoxSkinItemPainter : BaseListBoxItemPainter {
        public ListBoxSkinItemPainter() : base() { }
        /// <summary>
        /// The element may be absent from the skin; callers below treat a null element as no skin
        /// and fall back.
        /// </summary>
        protected virtual SkinElement GetSkinElement(BaseListBoxViewInfo viewInfo) { return GetSkin(viewInfo)[GetSkinElementName()]; }
        protected virtual Skin GetSkin(BaseListBoxViewInfo viewInfo) { return CommonSkins.GetSkin(viewInfo.LookAndFeel); }
        protected virtual string GetSkinElementName() { return CommonSkins.SkinHighlightedItem; }
        protected virtual SkinProductId GetSkinProductId(BaseListBoxViewInfo viewInfo) { return GetSkin(viewInfo).GetProductId(); }
        protected override Color GetLinkColor(ListBoxItemObjectInfoArgs e) {
            if(!e.AllowDrawSkinBackground) return base.GetLinkColor(e);
            return e.ViewInfo.LinkColor;
        }
        protected override bool GetUseHighlightTextColorForDXSkinColors(ListBoxItemObjectInfoArgs e) {
            // The highlight text color applies only to a selected item on a skin background whose
            // element has a Selected SVG palette.
            if(!e.AllowDrawSkinBackground) return false;
            if((e.ItemState & DrawItemState.Selected) != DrawItemState.Selected) return false;
            return SvgPaletteHelper.HasSvgPalette(e.ViewInfo.LookAndFeel, "Selected", GetSkinProductId(e.ViewInfo), GetSkinElementName());
        }
        protected internal override void DrawItemBar(ListBoxItemObjectInfoArgs e) {
            if(e.TileItemInfo?.HtmlElement == null)
                DrawItemBarCore(e);
            DrawFocusRect(e);
        }
        protected virtual void DrawItemBarCore(ListBoxItemObjectInfoArgs e) { 
            // With skin backgrounds on, a missing element or an image index of -1 leaves the bar
            // unpainted; the appearance fill is used only when skin backgrounds are off.
            if(e.AllowDrawSkinBackground) {
                SkinElement element = GetSkinElement(e.ViewInfo);
                if(element == null) return;
                int index = GetSkinElementImageIndex(e, element);
                if(index == -1) return;
                SkinElementInfo ei = new SkinElementInfo(element, e.Bounds);
                ei.ImageIndex = index;
                ObjectPainter.DrawObject(e.Cache, SkinElementPainter.Default, ei);
                return;
            }
            e.PaintAppearance.FillRectangle(e.Cache, e.Bounds);
        }
        /// <summary>
        /// Picks the element image frame for the item state. A higher frame is used only when the
        /// image has enough frames, and an element without an image counts as zero frames.
        /// </summary>
        protected virtual int GetSkinElementImageIndex(ListBoxItemObjectInfoArgs e, SkinElement element) {
            DrawItemState state = e.ItemState;
            bool hasFocus = e.ViewInfo.IsFocusedItem(e) && e.ViewInfo.ShouldDrawItemFocusedState();
            int count = element.HasImage ? element.Image.ImageCount : 0;
            // Hot-tracking outranks every other state and takes frame 0 whatever the frame count.
            if((state & DrawItemState.HotLight) != 0) return 0;  
            if((state & DrawItemState.Selected) != 0) {
                // Grayed outranks focus, so a selected, grayed item takes frame 2 once 3 frames
                // exist. A selected, focused item takes frame 4 with 5 frames, but frame 1 with 4
                // frames.
                if((state & DrawItemState.Grayed) != 0 && count > 2) return 2;
                if(hasFocus && count > 4) return 4;
                else return 1;
            }
            else {
                // An unselected, focused item uses frame 3 only when at least 4 frames exist;
                // other unselected items draw nothing.
                if(hasFocus && count > 3) return 3;
                return -1;
            }
        }
        protected override void DrawItemMatches(ListBoxItemObjectInfoArgs e, Rectangle textRect, StringFormat format, DisplayTextHighlightRangeArgs rangesInfo) {
            AppearanceDefault highLightAppearance = GetMatchedHtmlTextAppearance(e);
            e.Cache.Paint.DrawMultiColorString(e.Cache, textRect, e.ItemText, rangesInfo, e.PaintAppearance, format,
                highLightAppearance.ForeColor, highLightAppearance.BackColor, false);
        }
        protected override AppearanceDefault GetMatchedHtmlTextAppearance(ListBoxItemObjectInfoArgs e) {
            return LookAndFeelHelper.GetHighlightSearchAppearance(e.ViewInfo.LookAndFeel, false);
        }
        protected override void DrawItemHighlight(ListBoxItemObjectInfoArgs e, Rectangle textRect, StringFormat format) {
            string text = GetHighlightText(e);
            Rectangle rect = CalcHighlightBounds(e, textRect, format, text);
            // The highlight is inverted with look-and-feel system colors: WindowText fills the box
            // and Window colors the text.
            e.Cache.FillRectangle(LookAndFeelHelper.GetSystemColor(e.ViewInfo.LookAndFeel, SystemColors.WindowText), rect);
            Brush br = e.Cache.GetSolidBrush(LookAndFeelHelper.GetSystemColor(e.ViewInfo.LookAndFeel, SystemColors.Window));
            e.PaintAppearance.DrawString(e.Cache, text, rect, e.PaintAppearance.GetFont(), br, format);
        }
        protected override Rectangle CalcItemTextRectangle(ListBoxItemObjectInfoArgs e) {
            // Only the horizontal size changes; with Left 4 and padding.Width 8, X=10, Width=100
            // becomes X=14, Width=92.
            SkinPaddingEdges padding = GetSkinItemPadding(e.ViewInfo, false);
            Rectangle res = e.TextRect;
            return new Rectangle(res.X + padding.Left, res.Y, res.Width - padding.Width, res.Height);
        }
        protected internal override SkinPaddingEdges GetSkinItemPadding(BaseListBoxViewInfo viewInfo, bool onlyForAdvancedMode) {
            // In advanced-only mode, margins are returned only when the common skin's
            // advanced-mode option is true, and a missing option counts as false. The option is
            // read from CommonSkins directly, not through the virtual GetSkin.
            if(onlyForAdvancedMode && !CommonSkins.GetSkin(viewInfo.LookAndFeel).Properties.GetBoolean(CommonSkins.OptApplyEditorAdvancedMode, false))
                return SkinPaddingEdges.Empty;
            SkinElement element = GetSkinElement(viewInfo);
            if(element != null) return element.ContentMargins;
            return SkinPaddingEdges.Empty;
        }
        public override ISvgPaletteProvider GetSvgPalette(BaseListBoxViewInfo viewInfo, ObjectState state) {
            return SvgPaletteHelper.GetElementSvgPalette(viewInfo.LookAndFeel, state.ToString(), GetSkinProductId(viewInfo), GetSkinElementName());
        }
        public override int GetHorzPadding(ListBoxItemObjectInfoArgs e) {
            if(e.Padding != Padding.Empty) return base.GetHorzPadding(e);
            SkinElement element = GetSkinElement(e.ViewInfo);
            if(element != null) {
                ScaleHelper scaleHelper = e.ViewInfo.GetScaleDpi();
                // Margins are read inside a forced DPI change on the element. It uses the view
                // info's horizontal scale factor, or the cache's factor when there is no scale
                // helper, and is disposed as soon as the value returns.
                float? scaleFactor = scaleHelper != null ? scaleHelper.ScaleFactorHorz : e.Cache?.ScaleFactor;
                using(SafeForcedSkinElementDpiChange dpiChange = SafeForcedSkinElementDpiChange.Create(element, scaleFactor, false))
                    return element.ContentMargins.Width;
            }
            return base.GetHorzPadding(e);
        }
        public override int GetVertPadding(ListBoxItemObjectInfoArgs e) {
            if(e.Padding != Padding.Empty) return base.GetVertPadding(e);
            SkinElement element = GetSkinElement(e.ViewInfo);
            if(element != null) {
                ScaleHelper scaleHelper = e.ViewInfo.GetScaleDpi();
                float? scaleFactor = scaleHelper != null ? scaleHelper.ScaleFactorHorz : e.Cache?.ScaleFactor;
                using(SafeForcedSkinElementDpiChange dpiChange = SafeForcedSkinElementDpiChange.Create(element, scaleFactor, false))
                    return element.ContentMargins.Height + e.ViewInfo.ScaleInteger(2);
            }
            return base.GetVertPadding(e);
        }
        protected internal override Padding GetItemPadding(ListBoxItemObjectInfoArgs e) {
            if(e.Padding == Padding.Empty) {
                SkinElement element = GetSkinElement(e.ViewInfo);
                if(element != null) {
                    SkinPaddingEdges margins = element.ContentMargins;
                    // One scaled pixel is added at the top and bottom, without a forced DPI
                    // change; margins of 4,3,4,3 at 100% give Padding(4,4,4,4).
                    return new Padding(margins.Left, margins.Top + e.ViewInfo.ScaleInteger(1), margins.Right, margins.Bottom + e.ViewInfo.ScaleInteger(1));
                }
            }
            return base.GetItemPadding(e);
        }
        public override Color GetItemBackColor(ListBoxItemObjectInfoArgs e, ObjectState state, Color defaultColor) { return base.GetItemBackColor(e, state, defaultColor); }
        internal static Color GetElementColor(SkinElement element, string propName) {
            // GetColor yields an object; null maps to Color.Empty, which callers read as not set.
            object obj = element.Properties.GetColor(propName);
            if(obj != null) return (Color)obj;
            return Color.Empty;
        }
        public override Color GetItemForeColor(ListBoxItemObjectInfoArgs e, ObjectState state, Color defaultColor) {
            // Only the exact Disabled state defers to the base, so Disabled combined with Selected
            // still takes the skin path.
            if(state == ObjectState.Disabled) return base.GetItemForeColor(e, state, defaultColor);
            SkinElement element = GetSkinElement(e.ViewInfo);
            if(element != null) {
                Color clr = Color.Empty;
                if((state & ObjectState.Selected) == ObjectState.Selected) {
                    clr = GetElementColor(element, "SelectedTextColor");
                    // When an item is both selected and disabled, SelectionDisabledColor is
                    // preferred, and otherwise the element's disabled fore color is used.
                    if((state & ObjectState.Disabled) == ObjectState.Disabled) {
                        Color clrSD = GetElementColor(element, "SelectionDisabledColor");
                        clr = (!clrSD.IsEmpty) ? clrSD : element.GetForeColor(ObjectState.Disabled);
                    }
                }
                if(state == ObjectState.Hot)
                    clr = GetElementColor(element, "HotTextColor");
                // An empty color falls through, from the property color to the element's color for
                // this state and then to its base fore color.
                if(!clr.IsEmpty) return clr;
                clr = element.GetForeColor(state);
                if(!clr.IsEmpty) return clr;
                return element.Color.GetForeColor();   
            }
            return base.GetItemForeColor(e, state, defaultColor);
        }
    }
}
