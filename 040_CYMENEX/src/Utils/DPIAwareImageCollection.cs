/*
 * Holds a list of default images, each of which may carry variants for several DPI values, and
 * answers image requests with the variant that fits the current DPI. Requests by index or key go
 * through GetImageCore, which asks the default image for a variant at the DPI of the Owner
 * control, or at the system DPI when there is no owner handle. If no variant exists outside design
 * mode, it scales a stored variant to ImageSize times dpi/96 and keeps the result in that image's
 * list. Property and list changes go through OnPropertyChanged, which is silenced while BeginInit
 * calls outnumber EndInit calls, tells the designer change service in design mode, and raises
 * Changed. The explicit IImageCollection and IImageCollectionBase members forward to the protected
 * virtual members.
 */
using System;
using System.Drawing;
using System.Drawing.Design;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using System.ComponentModel.Design;
using CYMENEX.Utils;
using CYMENEX.Utils.Base;
using CYMENEX.Utils.Images;
using CYMENEX.XtraEditors;
using System.Linq;
using CYMENEX.Utils.Extensions;
using System.Drawing.Imaging;
using System.Collections.ObjectModel;
using System.Resources;
using CYMENEX.Utils.Logs;
using CYMENEX.Utils.Design;
using CYMENEX.Utils.DPI;
using CYMENEX.Utils.ToolBoxIcons;
using CYMENEX.Utils.Collections;

namespace CYMENEX.Utils
{
    [
    DXToolboxItem(DXToolboxItemKind.Hidden), ToolboxTabName("DX.24.1: Components"),
    Description("An image collection for CYMENEX controls that automatically replaces default images with their larger counterparts at higher DPI settings."),
    Designer("CYMENEX.Utils.Design.DPIAwareImageCollectionDesigner, CYMENEX.Design, Culture=neutral", "System.ComponentModel.Design.IDesigner, System, Version=4.0.0.0, Culture=neutral"),
    ToolboxBitmap(typeof(ToolboxIconsRootNS), "DPIAwareImageCollection.bmp")
    ]
    public class DPIAwareImageCollection : Component, ISupportInitialize, IImageCollection, ISupportsListArrange, ISupportsHighDPI, IImageCollectionBase
    {
        /// <summary>
        /// Baseline 96-DPI size: assigning Size.Empty to ImageSize falls back to it, and ImageSize
        /// is serialized only when it differs from it.
        /// </summary>
        private static readonly Size DefaultSize = new Size(16, 16);
        /// <summary>
        /// Key under which Changed handlers are stored in the component's Events list.
        /// </summary>
        private static readonly object changedEvent = new object();
        private Size imageSize;
        private Color transparentColor;
        /// <summary>
        /// Nesting depth of BeginInit calls; while it is non-zero, OnPropertyChanged returns at
        /// once and Changed is not raised.
        /// </summary>
        private int lockInit;
        private DefaultImageList imageList;
        private DefaultAwareImageOwner imageOwner;

        static DPIAwareImageCollection()
        {
            // Runs once, before the first instance or static member of this type is used.
            DXAssemblyResolverEx.Init();
        }

        /// <summary>
        /// The owner is created before the list because the list is built around it;
        /// CreateImageOwner is virtual, so an override runs before a derived constructor body and
        /// must not rely on derived fields.
        /// </summary>
        public DPIAwareImageCollection()
        {
            this.Owner = null;
            this.lockInit = 0;
            this.imageSize = DPIAwareImageCollection.DefaultSize;
            this.transparentColor = Color.Empty;
            this.imageOwner = CreateImageOwner();
            this.imageList = new DefaultImageList(ImageOwner);
            // Every change to the image list becomes a property change, so additions and removals
            // raise Changed unless initialization is in progress.
            this.imageList.ListChanged += OnImageListChanged;
        }

        public DPIAwareImageCollection(IContainer container) : this()
        {
            // A null container is allowed and just leaves the component unsited.
            if (container != null) container.Add(this);
        }

        protected override void Dispose(bool disposing)
        {
            // Detaches the handler that the constructor attached, so the list no longer calls back
            // into a disposed component.
            if (disposing && imageList != null)
                imageList.ListChanged -= new ListChangeEventHandler(OnImageListChanged);
            base.Dispose(disposing);
        }

        protected virtual DefaultAwareImageOwner CreateImageOwner()
        {
            return new DefaultAwareImageOwner(this);
        }

        protected virtual DefaultImageListArranger CreateImageListArranger()
        {
            return new DefaultImageListArranger(this);
        }

        [DXCategory("Appearance"),
        Description("Gets or sets the image size that should be retrieved at the default 96 DPI setting."),
        RefreshProperties(RefreshProperties.All),
        Localizable(true)]
        public Size ImageSize
        {
            get { return this.imageSize; }
            set
            {
                // Empty means "use the default", which is how ResetImageSize restores 16x16;
                // setting the current value again returns early without raising Changed.
                if (value == Size.Empty) value = DefaultSize;
                if (this.ImageSize == value) return;
                this.imageSize = value;
                OnPropertyChanged();
            }
        }

        private bool ShouldSerializeImageSize() { return this.ImageSize != DefaultSize; }

        private void ResetImageSize() { this.ImageSize = Size.Empty; }

        [DXCategory("Appearance"),
        Description("Gets or sets the color to treat as transparent."),
        Localizable(true)]
        public Color TransparentColor
        {
            get { return this.transparentColor; }
            set
            {
                if (this.TransparentColor == value) return;
                this.transparentColor = value;
                OnPropertyChanged();
            }
        }

        private bool ShouldSerializeTransparentColor() { return this.TransparentColor != Color.Empty; }

        private void ResetTransparentColor() { this.TransparentColor = Color.Empty; }

        /// <summary>
        /// Control whose DPI drives scaling; when it is null or has no handle yet, the system DPI
        /// is used instead.
        /// </summary>
        [DefaultValue(null), Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public Control Owner { get; set; }

        [Browsable(false)]
        public DPIAwareImageCollectionStreamer Stream
        {
            // Each read builds a new streamer over this collection; a write copies the streamer's
            // content into the image owner and then raises a change.
            get { return new DPIAwareImageCollectionStreamer(this); }
            set
            {
                ImageOwner.Assign(value);
                OnPropertyChanged();
            }
        }

        internal DefaultAwareImageOwner ImageOwner { get { return this.imageOwner; } }

        [Description("Occurs whenever the DPIAwareImageCollection changes its image set and allows you to respond to these changes."), DXCategory("Events")]
        public event EventHandler Changed
        {
            add { Events.AddHandler(DPIAwareImageCollection.changedEvent, value); }
            remove { Events.RemoveHandler(DPIAwareImageCollection.changedEvent, value); }
        }

        [DXCategory("Data"),
        Description("Provides access to default DPIAwareImageCollection images."),
        RefreshProperties(RefreshProperties.All),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public DefaultImageList Images { get { return this.imageList; } }

        public void BeginInit()
        {
            this.lockInit++;
        }

        public void EndInit()
        {
            this.lockInit--;
        }

        /// <summary>
        /// Order matters: the designer is told first, so the change is recorded for serialization,
        /// then Changed handlers run.
        /// </summary>
        protected virtual void OnPropertyChanged()
        {
            if (lockInit != 0) return;
            if (this.DesignMode)
            {
                var changeService = GetService(typeof(IComponentChangeService)) as IComponentChangeService;
                if (changeService != null) changeService.OnComponentChanged(this, null, null, null);
            }
            OnChanged(EventArgs.Empty);
        }

        protected internal virtual void OnChanged(EventArgs e)
        {
            // The handler is looked up per call, so handlers added or removed at any time take
            // effect on the next change.
            EventHandler handler = (EventHandler)this.Events[changedEvent];
            if (handler != null) handler(this, e);
        }

        public override ISite Site
        {
            get { return base.Site; }
            set
            {
                // When sited in a designer, the root component becomes the Owner if it is a
                // Control; otherwise Owner becomes null. A null site leaves Owner unchanged.
                base.Site = value;
                if (value != null)
                    Owner = (value.Container as IDesignerHost)?.RootComponent as Control;
            }
        }

        // Image members

        public Image GetImage(int imageIndex)
        {
            return GetImageByIndex(imageIndex);
        }

        public Image GetImage(string imageKey)
        {
            return GetImageByKey(imageKey);
        }

        public void Assign(ImageCollection imageCollection)
        {
            // Size and color pass through their setters, so each may raise Changed; images are
            // appended, not replacing those already held.
            Guard.ArgumentNotNull(imageCollection, "imageCollection");
            ImageSize = imageCollection.ImageSize;
            TransparentColor = imageCollection.TransparentColor;
            Images.AddRange(imageCollection.Images.InnerImages.Select(x => new DefaultImage(x.CreateImageLocator())));
        }

        Image IImageCollection.GetImage(int imageID)
        {
            return GetImageByIndex(imageID);
        }

        Image IImageCollection.GetImage(string imageKey)
        {
            return GetImageByKey(imageKey);
        }

        void IImageCollection.AddImage(Image image)
        {
            AddImage(image, string.Empty);
        }

        void IImageCollection.AddImage(Image image, string name)
        {
            AddImage(image, name);
        }

        void IImageCollection.AddImageStrip(Image image)
        {
            AddImageStrip(image);
        }

        void IImageCollection.BeginUpdate()
        {
            Images.BeginUpdate();
        }

        void IImageCollection.EndUpdate()
        {
            Images.EndUpdate();
        }

        // Properties

        bool IImageCollection.IsScaled { get { return true; } }

        /// <summary>
        /// Callers of the interface get the size scaled to the current DPI, while the public
        /// ImageSize stays at 96 DPI; for example, 16x16 with an owner at 144 DPI is passed to
        /// ScaleSize with factor 1.5.
        /// </summary>
        Size IImageCollection.ImageSize { get { return ScaleValue(ImageSize); } }

        int IImageCollection.ImageCount { get { return Images.Count; } }

        void IImageCollection.Clear()
        {
            Clear();
        }

        ReadOnlyCollection<ImageInfo> IImageCollection.GetImageList()
        {
            return GetImageList();
        }

        void IImageCollection.AddRange(IEnumerable<ImageInfo> images)
        {
            AddRange(images);
        }

        bool IImageCollection.Remove(ImageInfo imageInfo)
        {
            return Remove(imageInfo);
        }

        // Implementation

        private Size ScaleValue(Size size)
        {
            // Only a created handle gives a per-control DPI; without one, scaling is left to
            // ScaleUtils.
            if (this.Owner != null && this.Owner.IsHandleCreated)
            {
                var dpi = DpiUtilities.Default.GetDpi(this.Owner);                
                return ScaleUtils.ScaleSize(size, dpi / 96f);
            }
            else return ScaleUtils.ScaleValue(size, false);
        }

        protected virtual void AddImage(Image image, string name)
        {
            Images.Add(new DefaultImage(new LocalImageLocator(name, image)));
        }

        /// <summary>
        /// Cuts a horizontal strip into ImageSize frames from left to right; a 40-pixel-wide strip
        /// with 16x16 frames gives three frames, the last reading source columns 32 to 47, beyond
        /// the strip's edge. EndUpdate sits in finally so the list leaves update mode even if a
        /// frame fails.
        /// </summary>
        protected virtual void AddImageStrip(Image image)
        {
            Images.BeginUpdate();
            try
            {
                Size size = ImageSize;
                var imageIndex = 0;
                var widthCount = image.Width;
                while (widthCount > 0)
                {
                    Image frame = CreateFrame(image, size.Width, size.Height, imageIndex++, TransparentColor);
                    AddImage(frame, string.Empty);
                    widthCount -= size.Width;
                }
            }
            finally 
            {
                Images.EndUpdate();
            }
        }

        protected virtual Image GetImageByIndex(int imageIndex)
        {
            var image = Images[imageIndex];
            return GetImageCore(image);
        }

        protected virtual Image GetImageByKey(string imageKey)
        {
            // Keys are compared with Equals, so matching is exact and case-sensitive; the first
            // match wins and an unknown key yields null.
            var image = Images.FirstOrDefault(x => x.ImageKey.Equals(imageKey));
            return image != null ? GetImageCore(image) : null;
        }

        protected virtual void Clear()
        {
            Images.Clear();
        }

        protected virtual ReadOnlyCollection<ImageInfo> GetImageList()
        {
            return new ReadOnlyCollection<ImageInfo>(Images.Select(x => new ImageInfo(x.ImageKey, x.Image)).ToList());
        }

        protected virtual void AddRange(IEnumerable<ImageInfo> images)
        {
            foreach (ImageInfo imageInfo in images)
                Images.Add(new DefaultImage(ImageLocatorFactory.Create(imageInfo)));
        }

        protected virtual bool Remove(ImageInfo imageInfo)
        {
            // Finds the first image whose key equals the info's Name; returns false when there is
            // none or the list refuses the removal.
            DefaultImage image = Images.FirstOrDefault(x => x.ImageKey.Equals(imageInfo.Name));
            return image != null && Images.Remove(image);
        }

        protected internal ReadOnlyCollection<InnerImage> GetInnerImageList()
        {
            return new ReadOnlyCollection<InnerImage>(Images.Select(x => x.ImageInfo).ToList());
        }

        internal Image GetImageCore(DefaultImage image)
        {
            return GetImageCore(image, GetDPI()).Image;
        }

        internal DPIAwareImageBase GetImageCore(DefaultImage image, int systemDPI)
        {
            // Returns the variant for this DPI if there is one. Otherwise, outside design mode and
            // only when the image has variants to scale from, a new one is generated and cached in
            // the image's list. In every other case the default image itself is returned.
            DPIAwareImageBase awareImage = image.GetAwareImage(systemDPI);
            if (awareImage == null && !DesignMode && image.ImageList.Any())
            {
                DPIAwareImage bestFitImage = CreateBestFitImage(image, systemDPI);
                image.ImageList.Add(bestFitImage);
                awareImage = bestFitImage;
            }
            if (awareImage == null) 
                awareImage = image;            
            return awareImage;
        }

        internal DPIAwareImage CreateBestFitImage(DefaultImage image, int systemDPI)
        {
            Image sourceImage = image.GetAwareImage(GetBestFitDPI(image, systemDPI)).Image;
            // Target size is the 96-DPI ImageSize times systemDPI/96; for example, 16x16 at 120
            // DPI uses factor 1.25.
            Size reqSize = ImageSize.Scale(systemDPI / 96f);
            return CreateInnerAwareImage(sourceImage, reqSize, systemDPI);
        }


        protected virtual int GetBestFitDPI(DefaultImage image, int systemDPI)
        {
            // Picks the lowest stored DPI strictly above the requested one, or the highest stored
            // DPI if none is above it. With variants at 96, 144 and 192, a request for 120 uses
            // 144 and a request for 240 uses 192. The caller ensures the list is not empty, since
            // Last would throw on an empty array.
            var dpiArray = image.ImageList.Select(x => x.DPI).OrderBy(x => x).ToArray();
            int index = dpiArray.IndexOf(x => x > systemDPI);
            return (index != -1) ? dpiArray[index] : dpiArray.Last();
        }

        private static DPIAwareImage CreateInnerAwareImage(Image sourceImage, Size reqSize, int systemDPI)
        {
            Image image = DPIAwareImageUtils.ScaleImage(sourceImage, reqSize);
            // The generated variant is tagged with the DPI it was made for and stored under a
            // fixed key.
            return new DPIAwareImage(new InnerImageLocator("InnerKey", image), systemDPI);
        }

        private void OnImageListChanged(object sender, ListChangeEventArgs e)
        {
            OnPropertyChanged();
        }

        void ISupportsListArrange.Arrange()
        {
            // A fresh arranger is created for each call, so no arranging state is kept between
            // calls.
            CreateImageListArranger().Arrange();
        }

        int[] ISupportsHighDPI.GetSupportedDPIList()
        {
            return GetSupportedDPIList();
        }

        protected virtual int[] GetSupportedDPIList()
        {
            // Override to narrow or widen the DPI values this collection reports as supported.
            return DPIAwareInvariants.SupportedDPIList;
        }

        private static Image CreateFrame(Image image, int width, int height, int index, Color transparentColor)
        {
            Image frame = new Bitmap(width, height);
            ((Bitmap)frame).SetResolution(image.HorizontalResolution, image.VerticalResolution);
            using (Graphics g = Graphics.FromImage(frame))
                g.DrawImage(image, 0, 0, new Rectangle(width * index, 0, width, height), GraphicsUnit.Pixel);
            // Color.Empty means no transparency key, so pixels keep their colors.
            if (transparentColor != Color.Empty)
                ((Bitmap)frame).MakeTransparent(transparentColor);
            return frame;
        }

        private int GetDPI()
        {
            // Only the horizontal system DPI is used when no owner handle exists.
            return (this.Owner != null && this.Owner.IsHandleCreated) ? DpiUtilities.Default.GetDpi(this.Owner) : ScaleUtils.GetSystemDPI().Width;
        }

        int IImageCollectionBase.ImageCount { get { return Images.Count; } }

        void IImageCollectionBase.ClearImages()
        {
            Clear();
        }
        IEnumerable<IImageInfo<object>> IImageCollectionBase.GetImageInfo()
        {
            // The list is built up front, so later changes to the collection do not affect the
            // returned snapshot.
            return Images.Select(x => new ImageInfo(x.ImageKey, x.Image)).ToList();
        }

        void IImageCollectionBase.Add(IImageInfo<object> item)
        {
            // The item must be an ImageInfo; any other implementation fails the cast with
            // InvalidCastException.
            Images.Add(new DefaultImage(ImageLocatorFactory.Create((ImageInfo)item)));
        }

        void IImageCollectionBase.Remove(IImageInfo<object> item)
        {
            // Removal here goes by key through Remove, and its result is discarded.
            Remove((ImageInfo)item);
        }
    }
}
