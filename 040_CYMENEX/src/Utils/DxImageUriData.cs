/*
 * Holds one image entry as small, large and default bitmaps, optionally rendered from an SVG
 * source, along with id, size and type settings. The SVG constructor renders all three bitmaps
 * from one SvgBitmap at DPI-scaled sizes, while the bitmap constructor just stores the images it
 * is given. Clone builds an empty instance and fills it through Assign, which calls Clone on each
 * image but copies the SvgBitmap reference. Dispose releases the bitmaps, clears the SvgBitmap
 * cache and drops the references.
 */
using System;
using System.Drawing;
using CYMENEX.Utils.Svg;
using CYMENEX.Skins;
using CYMENEX.Utils.Design;

namespace CYMENEX.Utils {
    public class DxImageUriData : ICloneable, IDisposable {
        /// <summary>
        /// Passes null for both images, so the new instance reports IsEmpty until something is
        /// assigned.
        /// </summary>
        public DxImageUriData() : this(null, null) { }
        public DxImageUriData(Image smallImage, Image largeImage) {
            this.ImageId = string.Empty;
            this.ImageSize = ImageSize.Default;
            this.Image = smallImage;
            this.LargeImage = largeImage;
            this.ImageType = ImageType.Default;
        }
        public DxImageUriData(SvgImage svgImage, Size size) {
            this.ImageId = string.Empty;
            this.ImageSize = ImageSize.Default;
            var svgBitmap = SvgBitmap.Create(svgImage);
            // An empty size falls back to the SVG's own width and height, truncated to whole
            // pixels.
            var renderSize = size.IsEmpty ? new Size((int)svgImage.Width, (int)svgImage.Height) : size;
            this.IsSvgImageSizeSpecified = !size.IsEmpty;
            // With a scale factor of 1.5 and a 16x16 render size, DefaultImage is 24x24,
            // LargeImage is 48x48 and Image is 24x24.
            float factor = DpiProvider.Default.DpiScaleFactor;
            this.DefaultImage = svgBitmap.Render(new Size((int)(renderSize.Width * factor), (int)(renderSize.Height * factor)), null, DefaultBoolean.Default, DefaultBoolean.Default);
            this.LargeImage = svgBitmap.Render(new Size((int)(32 * factor), (int)(32 * factor)), null, DefaultBoolean.Default, DefaultBoolean.Default);
            this.Image = svgBitmap.Render(new Size((int)(16 * factor), (int)(16 * factor)), null, DefaultBoolean.Default, DefaultBoolean.Default);
            // Size16x16 is set only when the caller passed 16x16 explicitly. An SVG whose natural
            // size is 16x16 keeps ImageSize.Default.
            if(!size.IsEmpty && renderSize.Height == 16 && renderSize.Width == 16) {
                this.ImageSize = ImageSize.Size16x16;
            }
            this.SvgBitmap = svgBitmap;
            this.SvgImageSize = renderSize;
            this.HasSvgImage = true;
            this.ImageType = ImageType.Default;
        }
        protected internal virtual void Assign(DxImageUriData other) {
            this.ImageId = other.ImageId;
            this.ImageSize = other.ImageSize;
            this.ImageType = other.ImageType;
            this.SvgImageSize = other.SvgImageSize;
            // Both instances then hold the same SvgBitmap, so calling Dispose on either one clears
            // the cache that the other also uses.
            this.SvgBitmap = other.SvgBitmap;
            this.HasSvgImage = other.HasSvgImage;
            this.IsSvgImageSizeSpecified = other.IsSvgImageSizeSpecified;
            // The as cast yields null rather than throwing if Clone returns something that is not
            // an Image.
            this.Image = other.Image == null ? null : other.Image.Clone() as Image;
            this.DefaultImage = other.DefaultImage == null ? null : other.DefaultImage.Clone() as Image;
            this.DefaultSvgImage = other.DefaultSvgImage == null ? null : other.DefaultSvgImage.Clone() as SvgImage;
            this.LargeImage = other.LargeImage == null ? null : other.LargeImage.Clone() as Image;
        }
        #region ICloneable Members
        object ICloneable.Clone() {
            return Clone();
        }
        public DxImageUriData Clone() {
            // Always creates the base type, so any state a derived class adds in its Assign
            // override lands on a DxImageUriData.
            DxImageUriData result = new DxImageUriData();
            result.Assign(this);
            return result;
        }
        public void Dispose() {
            Dispose(true);
        }
        #endregion
        #region Public Properties
        public string ImageId { get; set; }
        public ImageSize ImageSize { get; set; }
        public ImageType ImageType { get; set; }
        public bool IsSvgImageSizeSpecified { get; set; }
        public Size SvgImageSize { get; set; }
        public Image Image { get; set; }
        public bool HasImage { get { return Image != null; } }
        public Image LargeImage { get; set; }
        public bool HasLargeImage { get { return LargeImage != null; } }
        public Image DefaultImage { get; set; }
        public SvgImage DefaultSvgImage { get; set; }
        public bool HasDefaultImage { get { return DefaultImage != null; } }
        public SvgBitmap SvgBitmap { get; set; }
        public SvgImage SvgImage {
            get { return SvgBitmap == null ? null : SvgBitmap.SvgImage; }
        }
        public bool HasSvgImage { get; set; }
        public bool IsEmpty {
            // Uses the HasSvgImage flag rather than checking SvgBitmap, so an instance built from
            // an SVG stays non-empty even after Dispose.
            get { return Image == null && LargeImage == null && !HasSvgImage && DefaultImage == null; }
        }
        #endregion
        #region IDisposable Members
        /// <summary>
        /// When disposing is false, the references are only dropped and nothing is disposed.
        /// </summary>
        protected virtual void Dispose(bool disposing) {
            if(disposing) {
                if(Image != null) {
                    Image.Dispose();
                }
                if(LargeImage != null) {
                    LargeImage.Dispose();
                }
                if(DefaultImage != null) {
                    DefaultImage.Dispose();
                }
                if(SvgBitmap != null) {
                    SvgBitmap.ClearCache(true);
                }
            }
            // These references are cleared in both cases, so the Has properties report false
            // afterwards and a second Dispose finds nothing left to release.
            SvgBitmap = null;
            Image = null;
            LargeImage = null;
            DefaultImage = null;
        }
        #endregion
    }
}
