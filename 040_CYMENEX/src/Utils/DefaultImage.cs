/*
 * Represents a default-resolution image that carries its DPI-specific variants in an owned list.
 * Lookups treat 96 DPI as the image itself and search the list for any other DPI. GetAwareImage
 * returns null when no variant matches.
 */
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Drawing;
using CYMENEX.XtraEditors;

namespace CYMENEX.Utils {
    [TypeConverter(typeof(DefaultImageConverter))]
    [DebuggerDisplay("DefaultImage(ImageKey = {ImageKey})")]
    public class DefaultImage : DPIAwareImageBase, IImagePreviewSupports {
        readonly DPIAwareImageList imageList;

        public DefaultImage(ImageLocator imageLocator) : this(imageLocator, EmptyArray<DPIAwareImage>.Instance) { }
        public DefaultImage(ImageLocator imageLocator, DPIAwareImage[] images) : base(imageLocator) {
            this.imageList = new DPIAwareImageList(images.ToList());
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [DXCategory("Appearance")]
        public DPIAwareImageList ImageList { get { return imageList; } }

        public DPIAwareImageBase GetAwareImage(int dpi) {
            Guard.ArgumentPositive(dpi, "dpi");
            if(dpi == DPIAwareInvariants.DefaultDPI) return this;
            return ImageList.FirstOrDefault(x => x.DPI == dpi);
        }
        public bool IsSupportedDPI(int dpi) {
            Guard.ArgumentPositive(dpi, "dpi");
            return (dpi == DPIAwareInvariants.DefaultDPI) || ImageList.Any(x => x.DPI == dpi);
        }

        public bool ContainsImage(DPIAwareImageBase image) {
            Guard.ArgumentNotNull(image, "image");
            if(ReferenceEquals(this, image)) return true;
            var awareImage = image as DPIAwareImage;
            if(awareImage == null) return false;
            // Only DPIAwareImage instances can be in the variant list, so any other image that is
            // not this one is rejected early.
            return ImageList.Contains(awareImage);
        }

        Image IImagePreviewSupports.CreatePreview() { return CreatePreview(); }
        /// <summary>
        /// Prefers a 32x32 variant and falls back to the default image; the result is cloned, so
        /// the caller gets its own Image and can dispose it.
        /// </summary>
        protected virtual Image CreatePreview() { return (Image)(ImageList.GetImageOfSize(new Size(32, 32)) ?? Image).Clone(); }
    }
}
