/*
 * Paints a ribbon page group button. Its background and its glyphs both come from the ribbon
 * skin's tab panel group button element. The background is drawn with
 * SkinElementWithoutGlyphPainter.Default. The glyphs are built by slicing that element's vertical
 * image strip into equal frames kept in order. Image indexes are wrapped so they stay within the
 * glyph count.
 */
using CYMENEX.Skins;
using CYMENEX.Utils;
using CYMENEX.XtraEditors.ButtonsPanelControl;
using System.Drawing;
namespace CYMENEX.XtraEditors.ButtonPanel {
    public class RibbonPageGroupButtonSkinPainter : BaseButtonSkinPainter {
        public RibbonPageGroupButtonSkinPainter(ISkinProvider provider) : base(provider) { }
        protected override void RegisterPainters() {
        }
        protected override void RegisterPainters(ISkinProvider provider) {
        }
        protected override SkinElement GetBackground() {
            return GetExpandButtonSkinElement();
        }
        /// <summary>
        /// Virtual together with GetExpandButtonSkin, so a subclass can change the element or the
        /// skin it is read from, and GetBackground and GetGlyphs both follow.
        /// </summary>
        protected virtual SkinElement GetExpandButtonSkinElement() {
            return GetExpandButtonSkin()[RibbonSkins.SkinTabPanelGroupButton];
        }
        protected override SkinElementPainter GetBackgroundSkinElementPainter() {
            return SkinElementWithoutGlyphPainter.Default;
        }
        protected virtual Skin GetExpandButtonSkin() {
            return RibbonSkins.GetSkin(SkinProvider);
        }
        protected internal override ImageCollection GetGlyphs(IBaseButton Button)
        {
            SkinElement expandButtonSkinElement = GetExpandButtonSkinElement();
            // The scale factor comes from the button's group info cache only when the button is a
            // RibbonPageGroupButton; otherwise the null-conditional chain passes null.
            using (SafeForcedSkinElementDpiChange.Create(expandButtonSkinElement, ((Button as RibbonPageGroupButton)?.GroupObjectInfoArgs?.Cache?.ScaleFactor), false))
            {
                ImageCollection imageCollection = new ImageCollection();
                // The button's existing glyph images, and then their collection, are disposed
                // before a replacement is built.
                if (Button.Properties.Glyphs != null && Button.Properties.Glyphs is ImageCollection)
                {
                    ImageCollection imageCollection2 = Button.Properties.Glyphs as ImageCollection;
                    foreach (object image in imageCollection2.Images)
                    {
                        ((System.Drawing.Image)image).Dispose();
                    }
                    imageCollection2.Dispose();
                }
                using (ImageCollection imageCollection3 = new ImageCollection())
                {
                    System.Drawing.Image image2 = null;
                    int num = 0;
                    // Glyph takes precedence over Image; when neither is set, the base class
                    // glyphs are returned.
                    if (expandButtonSkinElement.Glyph != null)
                    {
                        image2 = expandButtonSkinElement.Glyph.Image;
                        num = expandButtonSkinElement.Glyph.ImageCount;
                    }
                    else if (expandButtonSkinElement.Image != null)
                    {
                        image2 = expandButtonSkinElement.Image.Image;
                        num = expandButtonSkinElement.Image.ImageCount;
                    }
                    if (image2 == null)
                    {
                        return base.GetGlyphs(Button);
                    }
                    // Each frame keeps the strip width, and its height is the strip height divided
                    // by the count; for example, a 20x60 strip with ImageCount 3 gives 20x20
                    // frames.
                    imageCollection3.ImageSize = new System.Drawing.Size(image2.Width, image2.Height / num);
                    imageCollection3.AddImageStripVertical(image2);
                    imageCollection.ImageSize = imageCollection3.ImageSize;
                    // Unlike the group box painter, every frame count is copied straight through,
                    // with no remapping.
                    foreach (System.Drawing.Image image3 in imageCollection3.Images)
                    {
                        imageCollection.AddImage(image3);
                    }
                }
                return imageCollection;
            }
        }
        protected override bool CanFlipGlyphRTL() {
            return true;
        }
        /// <summary>
        /// Wraps the base index by the glyph count, for example base index 5 with 4 glyphs gives 1.
        /// With no glyphs set, the base index is returned as is.
        /// </summary>
        protected override int GetImageIndex(BaseButtonInfo info) {
            int imageIndex = base.GetImageIndex(info);
            if (info.Button.Properties.Glyphs != null)
                imageIndex %= ImageCollection.GetImageListImageCount(info.Button.Properties.Glyphs);
            return imageIndex;
        }
    }
}
