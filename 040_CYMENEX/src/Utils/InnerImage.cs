/*
 * Immutable pairing of an image key with its bitmap, as produced by a locator.
 */
using System;
using System.Drawing;
using CYMENEX.Utils.Base;

namespace CYMENEX.Utils {
    [System.Diagnostics.DebuggerDisplay("ImageKey: {ImageKey}")]
    public class InnerImage : EquatableObject<InnerImage> {
        readonly string    imageKey;
        readonly Image image;

        public InnerImage(string imageKey, Image image) {
            this.imageKey = imageKey;
            this.image  = image;
        }

        protected override bool EqualsTo(InnerImage other) {
            // Keys compare by value but bitmaps by reference, so two loads of the same key that
            // produce distinct Image objects are unequal.
            return ImageKey.Equals(other.ImageKey) && ReferenceEquals(this.Image, other.Image);
        }

        public override int GetHashCode() {
            return HashCodeHelper.CalculateGeneric(imageKey, image);
        }

        public string ImageKey { get { return imageKey; } }
        public Image Image { get { return image; } }
    }
}
