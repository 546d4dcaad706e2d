/*
 * Holds the image settings of a simple button: image location, alignment relative to text, indent,
 * glyph skinning and the object used as the image list. Every public setter routes through
 * SetValue with its property name. AssignCore copies these settings from another instance, and
 * ResetCore restores them. ShouldSerializeCore compares four of them with their defaults. The
 * class also reports the SimpleButton product id and the button skin element through
 * ISkinElementDataProvider.
 */
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows;
using CYMENEX.Skins;
using CYMENEX.Utils;
using CYMENEX.Utils.Design;
namespace CYMENEX.XtraEditors {
    public class SimpleButtonImageOptions : ImageCollectionImageOptions, ISkinElementDataProvider {
        ImageLocation locationCore;
        ImageAlignToText imageToTextAlignmentCore;
        /// <summary>
        /// -1 is both the initial and the reset value, and ShouldSerializeCore treats it as unset.
        /// </summary>
        int imageToTextIndentCore = -1;
        DefaultBoolean allowGlyphSkinningCore = DefaultBoolean.Default;
        object imageListCore;
        public SimpleButtonImageOptions() {
            // Read through the virtual DefaultLocation, so a derived override applies here, in
            // ResetCore and in ShouldSerializeCore alike.
            this.locationCore = DefaultLocation;
            ProductId = SkinProductId.SimpleButton;
            ElementName = CommonSkins.SkinButton;
        }
        /// <summary>
        /// A derived class may override this, but the DefaultValue attribute on Location stays
        /// ImageLocation.Default either way.
        /// </summary>
        protected virtual ImageLocation DefaultLocation { get { return ImageLocation.Default; } }
        [
        DefaultValue(ImageLocation.Default)]
        public virtual ImageLocation Location {
            get { return locationCore; }
            // The backing field is passed by ref together with the property name, and every other
            // setter below follows the same pattern.
            set { SetValue<ImageLocation>(ref locationCore, value, "Location"); }
        }
        [DefaultValue(ImageAlignToText.None)]
        public virtual ImageAlignToText ImageToTextAlignment {
            get { return imageToTextAlignmentCore; }
            set { SetValue<ImageAlignToText>(ref imageToTextAlignmentCore, value, "ImageToTextAlignment"); }
        }
        [DefaultValue(null), TypeConverter(typeof(ImageCollectionImagesConverter))]
        public virtual object ImageList {
            get { return imageListCore; }
            set { SetValue<object>(ref imageListCore, value, "ImageList"); }
        }
        /// <summary>
        /// Gives the base class the ImageList object as its image collection.
        /// </summary>
        protected override object GetImageCollection() {
            return imageListCore;
        }
        [
        Editor(typeof(ImageIndexesEditor), typeof(UITypeEditor)),
        ImageList("ImageList")
        ]
        public override int ImageIndex {
            get { return base.ImageIndex; }
            set { base.ImageIndex = value; }
        }
        [
        DefaultValue(-1)]
        public int ImageToTextIndent {
            get { return imageToTextIndentCore; }
            set { SetValue<int>(ref imageToTextIndentCore, value, "ImageToTextIndent"); }
        }
        [
        DefaultValue(DefaultBoolean.Default),
        Description("Gets or sets whether the current SimpleButton icon should be painted with the button’s fore color.")]
        public DefaultBoolean AllowGlyphSkinning {
            get { return allowGlyphSkinningCore; }
            set { SetValue<DefaultBoolean>(ref allowGlyphSkinningCore, value, "AllowGlyphSkinning"); }
        }
        protected override void AssignCore(ImageOptions source) {
            base.AssignCore(source);
            var sourceSimpleButtonImageOptions = source as SimpleButtonImageOptions;
            if(sourceSimpleButtonImageOptions != null) {
                // Fields are written directly rather than through the setters, so no SetValue call
                // happens here. When the source is not a SimpleButtonImageOptions, only the base
                // state is copied.
                this.allowGlyphSkinningCore = sourceSimpleButtonImageOptions.AllowGlyphSkinning;
                this.imageToTextIndentCore = sourceSimpleButtonImageOptions.ImageToTextIndent;
                this.imageListCore = sourceSimpleButtonImageOptions.ImageList;
                this.imageToTextAlignmentCore = sourceSimpleButtonImageOptions.ImageToTextAlignment;
                this.locationCore = sourceSimpleButtonImageOptions.Location;
            }
        }
        protected override void ResetCore() {
            base.ResetCore();
            // Mirrors the field initializers and the constructor, so a reset instance matches a
            // new one.
            this.locationCore = DefaultLocation;
            this.imageToTextAlignmentCore = ImageAlignToText.None;
            this.allowGlyphSkinningCore = DefaultBoolean.Default;
            this.imageListCore = null;
            this.imageToTextIndentCore = -1;
        }
        protected override bool ShouldSerializeCore() {
            // Returns true if the base reports changes or any of these four differs from its
            // default. For example, ImageToTextIndent 4 with everything else at defaults gives
            // true.
            return base.ShouldSerializeCore() || Location != DefaultLocation || ImageToTextAlignment != ImageAlignToText.None || AllowGlyphSkinning != DefaultBoolean.Default || ImageToTextIndent != -1;
        }
        #region ISkinElementDataProvider
        /// <summary>
        /// The explicit implementation exposes the values set in the constructor through the
        /// interface. The backing properties are protected internal, so derived classes and code in
        /// the same assembly can change them.
        /// </summary>
        SkinProductId ISkinElementDataProvider.ProductId { get { return ProductId; } }
        string ISkinElementDataProvider.ElementName { get { return ElementName; } }
        protected internal SkinProductId ProductId { get; set; }
        protected internal string ElementName { get; set; }
        #endregion
    }
}
