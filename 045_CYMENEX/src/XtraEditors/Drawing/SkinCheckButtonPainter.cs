/*
 * Paints a skinned check button. When the state has the Pressed flag, it switches the skin image
 * index, the text color and the glyph to their checked forms; otherwise it leaves each of them to
 * the base styled skin button painter.
 */
using System.Drawing;
using CYMENEX.Skins;
using CYMENEX.Utils.Drawing;
using CYMENEX.XtraEditors.Controls;
namespace CYMENEX.XtraEditors.Drawing {
    public class SkinCheckButtonPainter : StyledSkinEditorButtonPainter {
        public SkinCheckButtonPainter(ISkinProvider provider) : base(provider) { }
        public SkinCheckButtonPainter(ISkinProvider provider, PaintStyles paintStyle) : base(provider, paintStyle) { }
        protected override void UpdateButtonInfo(ObjectInfoArgs e) {
            base.UpdateButtonInfo(e);
            ObjectState state = ((EditorButtonObjectInfoArgs)e).State;
            // Pressed together with Selected uses image 8 only when the skin image has at least
            // nine frames, so ImageCount 9 gives index 8. Otherwise, as with Pressed alone, index
            // 5 is used.
            if ((state & ObjectState.Pressed) != 0) {
                if ((state & ObjectState.Selected) != 0) {
                    SkinImage image = info.Element == null ? null : info.Element.Image;
                    if (image != null && image.ImageCount > 8) {
                        info.ImageIndex = 8;
                        return;
                    }
                }
                info.ImageIndex = 5;
            }
        }
        protected internal override Color GetForeColor(EditorButtonObjectInfoArgs e) {
            if (!e.BuiltIn && (e.State & ObjectState.Pressed) != 0) {
                Color normal = GetButtonSkinElement().GetForeColor(e.State, false);
                // A custom appearance color is kept. The skin's pressed color replaces it only
                // when it equals the normal skin color or ControlText, and an empty skin color
                // falls back to base.
                if (e.Appearance.ForeColor == normal || e.Appearance.ForeColor == SystemColors.ControlText) {
                    Color pressed = GetButtonSkinColor(CommonSkins.SkinCheckButtonPressedForeColor);
                    if (pressed != Color.Empty)
                        return pressed;
                }
            }
            return base.GetForeColor(e);
        }
        protected override Image GetGlyphImage(EditorButtonObjectInfoArgs e) {
            if ((e.State & ObjectState.Pressed) != 0)
                return e.Button.GetCheckedDisplayImage(GetSkinProvider(e), e.State, e.Cache?.ScaleFactor);
            return base.GetGlyphImage(e);
        }
    }
}
