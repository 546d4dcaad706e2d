/*
 * Paints a skinned drop-down button whose parts come from separate skin elements when the split
 * button is shown. For a light-paint drop-down glyph that is not disabled, DrawButton temporarily
 * sets a color matrix tinted with the button's fore color, so the glyph follows the text color.
 */
using System.Drawing;
using System.Drawing.Imaging;
using CYMENEX.Skins;
using CYMENEX.Utils.Drawing;
using CYMENEX.XtraEditors.Controls;
using CYMENEX.XtraEditors.ViewInfo;
namespace CYMENEX.XtraEditors.Drawing {
    public class SkinDropDownButtonPainter : StyledSkinEditorButtonPainter {
        public SkinDropDownButtonPainter(ISkinProvider provider) : base(provider) { }
        public SkinDropDownButtonPainter(ISkinProvider provider, PaintStyles paintStyle) : base(provider, paintStyle) { }
        protected override bool IsCustomContent(ButtonPredefines kind) { return kind != ButtonPredefines.DropDown; }
        private bool CanUseLightPaintDropDownGlyphSkinning(EditorButtonObjectInfoArgs e) { return e.Button.Kind == ButtonPredefines.DropDown && IsUseLightPaint(e) && ((e.State & ObjectState.Disabled) == 0); }
        protected override SkinElement GetSkinElement(EditorButtonObjectInfoArgs e, ButtonPredefines kind) {
            DropDownButtonObjectInfoArgs ne = e as DropDownButtonObjectInfoArgs;
            // Without a visible split part, the base element is used. Otherwise Plus maps to
            // SkinDropDownButton1, DropDown maps to SkinDropDownButton2, and any other kind gets
            // null.
            if (ne != null && !ne.ViewInfo.OwnerControl.IsSplitButtonVisible) return base.GetSkinElement(e, kind);
            if (kind == ButtonPredefines.Plus) return CommonSkins.GetSkin(Provider)[CommonSkins.SkinDropDownButton1];
            if (kind == ButtonPredefines.DropDown) return CommonSkins.GetSkin(Provider)[CommonSkins.SkinDropDownButton2];
            return null;
        }
        protected override void DrawButton(ObjectInfoArgs e) {
            EditorButtonObjectInfoArgs ne = e as EditorButtonObjectInfoArgs;
            if (CanUseLightPaintDropDownGlyphSkinning(ne)) {
                Color nextDropDownGlyphColorTint = GetForeColor(ne);
                // The previous matrix is saved and restored after drawing, so the tint does not
                // carry over into later drawing through info.
                ColorMatrix tmpColorMatrix = info.ColorMatrix;
                info.ColorMatrix = ImageColorizer.GetColorMatrix(nextDropDownGlyphColorTint, nextDropDownGlyphColorTint.A);
                base.DrawButton(e);
                info.ColorMatrix = tmpColorMatrix;
                return;
            }
            base.DrawButton(e);
        }
        /// <summary>
        /// Empty, so this painter draws no separate arrow.
        /// </summary>
        protected override void DrawArrow(EditorButtonObjectInfoArgs e, Rectangle rect) { }
    }
}
