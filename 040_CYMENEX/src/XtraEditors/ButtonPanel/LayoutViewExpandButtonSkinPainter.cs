/*
 * Paints the expand button on a layout view card. It takes the card expand-button element from the
 * grid skin and falls back to the group box element when that lookup is null. Glyph slicing and
 * the six-frame remapping are inherited unchanged. Background drawing is skipped when the
 * background element has an Image but no Glyph.
 */
using CYMENEX.Skins;
using CYMENEX.Utils.Drawing;
using System.Drawing;

namespace CYMENEX.XtraEditors.ButtonPanel {
    public class LayoutViewExpandButtonSkinPainter : GroupBoxExpandButtonSkinPainter {
        public LayoutViewExpandButtonSkinPainter(ISkinProvider provider) : base(provider) { }
        /// <summary>
        /// Both overloads use the same grid skin element first, so the parameterless and per-button
        /// lookups agree whenever that element exists.
        /// </summary>
        protected override SkinElement GetExpandButtonSkinElement() {
            return GridSkins.GetSkin(SkinProvider)[GridSkins.SkinLayoutViewCardExpandButton] ?? base.GetExpandButtonSkinElement();
        }
        protected override SkinElement GetExpandButtonSkinElement(IBaseButton button) {
            return GridSkins.GetSkin(SkinProvider)[GridSkins.SkinLayoutViewCardExpandButton] ?? base.GetExpandButtonSkinElement(button);
        }
        protected override bool CanFlipGlyphRTL() {
            return true;
        }
        protected override void DrawStandartBackground(GraphicsCache cache, BaseButtonInfo info)
        {
            SkinElement background = GetBackground();
            SkinElementInfo elementInfo = new SkinElementInfo(background, info.Bounds);
            // An element with an Image but no Glyph draws nothing here, and the method returns
            // before the painter is called.
            if (background.Image != null && background.Glyph == null)
            {
                return;
            }
            // ImageIndex is -1 whatever the state; only State is taken from the button info.
            elementInfo.ImageIndex = -1;
            elementInfo.State = info.State;
            if (info.State != ObjectState.Normal)
            {
                elementInfo.ImageIndex = -1;
            }
            ObjectPainter.DrawObject(cache, GetBackgroundSkinElementPainter(), elementInfo);
        }
    }
}
