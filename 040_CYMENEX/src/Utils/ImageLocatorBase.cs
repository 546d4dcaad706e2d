/*
 * Base for locators that carry an image key and an owner; subclasses decide whether the image is
 * local and how to load it. Each LoadImage call wraps the key and whatever LoadImageCore returns
 * in a new InnerImage.
 */
using System.Drawing;

namespace CYMENEX.Utils {
    public abstract class ImageLocatorBase : ImageLocator {
        readonly string imageKey;
        IDPIAwareImageOwner owner;

        public ImageLocatorBase(string imageKey) {
            this.imageKey = imageKey;
            this.owner    = null;
        }

        public string ImageKey { get { return imageKey; } }
        public bool IsLocal { get { return IsLocalCore; } }

        public InnerImage LoadImage(IDPIAwareImage awareImage) {
            return new InnerImage(ImageKey, LoadImageCore(awareImage));
        }

        internal IDPIAwareImageOwner Owner {
            get { return owner; }
            set { owner = value; }
        }

        /// <summary>
        /// The explicit interface property forwards to the internal one, so both views share one
        /// owner field.
        /// </summary>
        IDPIAwareImageOwner ImageLocator.Owner {
            get { return Owner; }
            set { Owner = value; }
        }

        protected abstract bool  IsLocalCore { get; }
        protected abstract Image LoadImageCore(IDPIAwareImage awareImage);
    }
}
