/*
 * Holds the image settings for an editor button, with the editor-button skin element and
 * middle-center placement as defaults. It adds an EnableTransparency switch that takes part in
 * image lookup, copying, resetting and serialization, so all four stay consistent with its default
 * of true.
 */
using System.ComponentModel;
using CYMENEX.Skins;
using System.Drawing;
using CYMENEX.Utils.Design;
using CYMENEX.XtraEditors.Controls;
using CYMENEX.Utils;
namespace CYMENEX.XtraEditors.Controls {
    public class EditorButtonImageOptions : SimpleButtonImageOptions {
        bool enableTransparencyCore = true;
        public EditorButtonImageOptions() : base() {
            ProductId = SkinProductId.Editors;
            ElementName = EditorsSkins.SkinEditorButton; 
        }
        protected override ImageLocation DefaultLocation { get { return ImageLocation.MiddleCenter; } }
        [DescriptionAttribute("")]
        [DefaultValueAttribute(ImageLocation.MiddleCenter)]
        public override ImageLocation Location {
            get { return base.Location; }
            set { base.Location = value; }
        }
        [DescriptionAttribute("")]
        [DefaultValueAttribute(true)]
        public bool EnableTransparency {
            get { return enableTransparencyCore; }
            set { SetValue(ref enableTransparencyCore, value, "EnableTransparency"); }
        }
        [EditorBrowsableAttribute(EditorBrowsableState.Never)]
        public override Image GetImage(Size svgImageSize, bool scaleSvgImageSize = true, ISvgPaletteProvider palette = null) {
            if(HasSvgBitmap) return GetImageFromSvg(svgImageSize, scaleSvgImageSize, palette);
            if(Image != null) {
                if(!EnableTransparency) return Image;
                return CYMENEX.Utils.Controls.ImageHelper.MakeTransparent(Image, false);
            }
            if(HasImageUriImage) return GetImageFromUri(palette);
            return GetImageFromImageCollection(svgImageSize, palette);
        }
        protected override void AssignCore(ImageOptions source) {
            base.AssignCore(source);
            // Transparency is copied only from another editor-button options object; any other
            // source leaves the current value unchanged.
            if(source is EditorButtonImageOptions) {
                EditorButtonImageOptions options = source as EditorButtonImageOptions;
                enableTransparencyCore = options.EnableTransparency;
            }
            // Any source that exposes skin element data replaces the editor-button defaults set in
            // the constructor.
            var sdp = source as ISkinElementDataProvider;
            if(sdp != null) {
                ProductId = sdp.ProductId;
                ElementName = sdp.ElementName;
            }
        }
        protected override void ResetCore() {
            base.ResetCore();
            // Resets to true to match the DefaultValue attribute on EnableTransparency.
            enableTransparencyCore = true;
        }
        protected override bool ShouldSerializeCore() {
            // Only a false value differs from the default, so only then does transparency by
            // itself force serialization.
            return base.ShouldSerializeCore() || !EnableTransparency;
        }
    }
}
