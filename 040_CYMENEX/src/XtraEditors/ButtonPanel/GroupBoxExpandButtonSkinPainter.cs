/*
 * Paints the expand button of a group box from skin elements. The background element is chosen by
 * group style, and the generic expand-button element is used when no style-specific one exists.
 * Glyphs are built by slicing a skin element's vertical image strip into equal frames, with a
 * six-frame strip remapped into eight entries. Both painter-registration overrides are empty.
 */
using CYMENEX.Skins;
using CYMENEX.Utils;
using System.Drawing;

namespace CYMENEX.XtraEditors.ButtonPanel {
    public class GroupBoxExpandButtonSkinPainter : GroupBoxButtonSkinPainter {
        public GroupBoxExpandButtonSkinPainter(ISkinProvider provider) : base(provider) { }
        protected override void RegisterPainters() {
        }
        protected override void RegisterPainters(ISkinProvider provider) {
        }
        /// <summary>
        /// Light and Title styles look up their own expand-button element and fall back to the
        /// generic one when that lookup is null; any other style goes straight to the generic
        /// element.
        /// </summary>
        protected override SkinElement GetBackgroudButtonSkinElement(GroupStyle groupStyle) {
            switch(groupStyle) {
                case GroupStyle.Light:
                    return GetExpandButtonSkin()[CommonSkins.SkinGroupPanelLightExpandButton] ??
                        GetExpandButtonSkin()[CommonSkins.SkinGroupPanelExpandButton];
                case GroupStyle.Title:
                    return GetExpandButtonSkin()[CommonSkins.SkinGroupPanelTitleExpandButton] ??
                        GetExpandButtonSkin()[CommonSkins.SkinGroupPanelExpandButton];
            }
            return GetExpandButtonSkin()[CommonSkins.SkinGroupPanelExpandButton];
        }
        /// <summary>
        /// Uses the same element that supplies the glyphs, so the per-monitor glyph size check
        /// compares against the images actually drawn.
        /// </summary>
        protected override SkinElement GetSkinElementToCompareGlyphSizeInPerMonitor(IBaseButton button) {
            return GetExpandButtonSkinElement(button);
        }
        protected internal override ImageCollection GetGlyphs(IBaseButton Button)
        {
            // The element's Glyph is preferred over its Image; when neither exists, the base
            // glyphs are returned instead.
            SkinElement expandButtonSkinElement = GetExpandButtonSkinElement(Button);
            // ForcedScaleFactor is applied to the element for the duration of this block, while
            // the strip is read and sliced; the returned object is disposed when the block exits.
            using (SafeForcedSkinElementDpiChange.Create(expandButtonSkinElement, ForcedScaleFactor, false))
            {
                ImageCollection result = new ImageCollection();
                // Each image of the button's current glyph collection is disposed, and then the
                // collection itself, before a new one is built. The is-check already rejects null.
                if (Button.Properties.Glyphs != null && Button.Properties.Glyphs is ImageCollection)
                {
                    ImageCollection imageCollection = Button.Properties.Glyphs as ImageCollection;
                    foreach (object image in imageCollection.Images)
                    {
                        ((System.Drawing.Image)image).Dispose();
                    }
                    imageCollection.Dispose();
                }
                using (ImageCollection imageCollection2 = new ImageCollection())
                {
                    System.Drawing.Image image2 = null;
                    int num = 0;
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
                    // Frame height is the strip height divided by the frame count; for example, a
                    // 16x96 strip with ImageCount 6 gives 16x16 frames.
                    imageCollection2.ImageSize = new System.Drawing.Size(image2.Width, image2.Height / num);
                    imageCollection2.AddImageStripVertical(image2);
                    result.ImageSize = imageCollection2.ImageSize;
                    // A six-frame strip yields eight entries in the order 0,1,2,3,3,4,5,3, so
                    // frame 3 fills positions 3, 4 and 7.
                    if (num == 6)
                    {
                        result.AddImage(imageCollection2.Images[0]);
                        result.AddImage(imageCollection2.Images[1]);
                        result.AddImage(imageCollection2.Images[2]);
                        result.AddImage(imageCollection2.Images[3]);
                        result.AddImage(imageCollection2.Images[3]);
                        result.AddImage(imageCollection2.Images[4]);
                        result.AddImage(imageCollection2.Images[5]);
                        result.AddImage(imageCollection2.Images[3]);
                        return result;
                    }
                    // Any other frame count is copied one to one, in strip order.
                    foreach (System.Drawing.Image image3 in imageCollection2.Images)
                    {
                        result.AddImage(image3);
                    }
                    return result;
                }
            }
        }
        /// <summary>
        /// Returning true allows the glyph to be mirrored in right-to-left layouts.
        /// </summary>
        protected override bool CanFlipGlyphRTL() {
            return true;
        }
    }
}
