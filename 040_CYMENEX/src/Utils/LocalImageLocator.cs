/*
 * Locator for local images: it returns the image passed to its constructor, or, when none was
 * given, asks its owner once and caches the answer.
 */
using System.ComponentModel;
using System.Drawing;

namespace CYMENEX.Utils {
    [TypeConverter(typeof(LocalImageLocatorConverter))]
    public class LocalImageLocator : ImageLocatorBase {
        Image image;

        public LocalImageLocator(string imageKey) : base(imageKey) { }
        public LocalImageLocator(string imageKey, Image image) : base(imageKey) {
            this.image = image;
        }

        public Image Image { get { return image; } }

        protected override bool IsLocalCore { get { return true; } }
        protected override Image LoadImageCore(IDPIAwareImage awareImage) {
            return image ?? (image = Owner.GetImage(awareImage));
        }
    }
}
