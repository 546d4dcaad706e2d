/*
 * Provides the shared core of DPI-aware images, a default owner that serves bitmaps by index, and
 * the supported DPI list. Each image wraps a locator that loads its data on first access. Setting
 * the image's owner also sets the locator's owner, so a local locator can fetch its bitmap from
 * that owner. The default owner copies an image source's list in Assign, which has to run before
 * any lookup through its interface.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using CYMENEX.Utils.Base;
using CYMENEX.Utils.Extensions;
using CYMENEX.XtraEditors;

namespace CYMENEX.Utils {
    public abstract class DPIAwareImageBase : EquatableObject<DPIAwareImageBase>, IDPIAwareImage {
        readonly ImageLocator imageLocator;
        InnerImage innerImage;
        IDPIAwareImageOwner owner;
        IXtraCollection ownerCollection;

        public DPIAwareImageBase(ImageLocator imageLocator) {
            this.innerImage  = null;
            this.owner       = null;
            this.imageLocator = imageLocator;
            this.ownerCollection = null;
        }

        [Browsable(false)]
        [DXBrowsable(false)]
        public InnerImage ImageInfo { get { return innerImage ?? (innerImage = imageLocator.LoadImage(this)); } }

        [Browsable(false)]
        [DXBrowsable(false)]
        public int ImageID {
            get {
                // An ID only has meaning relative to an owner, so reading it before an owner is
                // assigned throws.
                if(Owner == null) throw new InvalidOperationException();
                return Owner.GetImageID(this);
            }
        }

        [DXCategory("Appearance")]
        public Image Image { get { return (Image)ImageInfo.Image; } }

        [DXCategory("Appearance")]
        public Size Size { get { return ImageInfo.Image.Size; } }

        [Browsable(false)]
        [DXBrowsable(false)]
        public string ImageKey { get { return ImageInfo.ImageKey; } }

        [Browsable(false)]
        [DXBrowsable(false)]
        public IXtraCollection OwnerCollection { get { return ownerCollection; } }

        internal IDPIAwareImageOwner Owner {
            get { return owner; }
            set {
                owner = value;
                // The locator needs the same owner because a local locator resolves its bitmap
                // through it.
                imageLocator.Owner = value;
            }
        }
        internal bool IsLocal { get { return imageLocator.IsLocal; } }

        internal void SetOwnerCollection(IXtraCollection list) {
            this.ownerCollection = list;
        }
        internal void ResetOwnerCollection() {
            SetOwnerCollection(null);
        }

        protected override bool EqualsTo(DPIAwareImageBase other) {
            // Two images are equal only when they share one locator instance; key and DPI are not
            // compared.
            return ReferenceEquals(ImageLocator, other.ImageLocator);
        }

        [Browsable(false)]
        [DXBrowsable(false)]
        public ImageLocator ImageLocator { get { return imageLocator; } }
    }

    public class DefaultAwareImageOwner : IDPIAwareImageOwner {
        readonly DPIAwareImageCollection collection;
        Image[] innerList;

        internal DefaultAwareImageOwner(DPIAwareImageCollection collection) {
            this.collection = collection;
            this.innerList  = null;
        }

        public void Assign(IImageSource source) {
            Guard.ArgumentNotNull(source, "source");
            var list = source.GetImageList();
            // The array keeps its own slots, so later changes to the source list leave the copied
            // indexes unchanged.
            innerList = new Image[list.Count];
            for(int i = 0; i < innerList.Length; i++) {
                innerList[i] = list[i];
            }
        }

        Image IDPIAwareImageOwner.GetImage(IDPIAwareImage image) {
            if(innerList == null) throw new Exception("InnerList");
            return GetImage(image);
        }

        int IDPIAwareImageOwner.GetImageID(IDPIAwareImage image) {
            return GetImageID(image);
        }

        internal virtual Image GetImage(IDPIAwareImage image) {
            // The index counts only local images in the flattened collection, so non-local entries
            // take no slot in innerList; an image that is not found yields -1, which GetImage(int)
            // rejects.
            int index = (from x in collection.Images.Flatten() where x.IsLocal select x).ToList().IndexOf(x => ReferenceEquals(x, image));
            return GetImage(index);
        }
        internal Image GetImage(int imageID) {
            if(imageID < 0 || imageID > innerList.Length - 1) {
                throw new Exception();
            }
            return innerList[imageID];
        }
        /// <summary>
        /// Unlike GetImage, this index counts every flattened image, local or not.
        /// </summary>
        protected int GetImageID(IDPIAwareImage image) { return collection.Images.Flatten().IndexOf(x => ReferenceEquals(x, image)); }
    }

    public static class DPIAwareInvariants {
        public static readonly int    DefaultDPI = 96;
        /// <summary>
        /// Yields 96, 120, 144 and 192: the default plus a quarter, plus a half, and doubled.
        /// </summary>
        public static readonly int[] SupportedDPIList = new int[] { DefaultDPI, DefaultDPI + DefaultDPI / 4, DefaultDPI + DefaultDPI / 2, DefaultDPI * 2 };
    }
}
