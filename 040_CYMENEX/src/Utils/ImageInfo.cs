/*
 * Holds a named image that is either given directly or kept as raw bytes and decoded on first
 * access. The subclasses point the same data at a project resource property, a gallery URI or an
 * assembly resource. CreateImageLocator goes through the virtual CreateLocatorCore, so each
 * subtype decides which locator it produces. Every subtype here reports ShouldSerialize as false,
 * while the base reports true.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using CYMENEX.Data.Utils;
using System.IO;
using CYMENEX.Utils.Design;
using System.Drawing.Imaging;
using System.Drawing.Design;

namespace CYMENEX.Utils
{
    [Editor("CYMENEX.Utils.Design.ImageInfoImageEditor, CYMENEX.Design, Culture=neutral", typeof(UITypeEditor))]
    public class ImageInfo : IImageInfo<Image>
    {
        private string name;
        private Image image;
        private byte[] imdata;
        private object bitmap;

        /// <summary>
        /// Used by ImageLocatorFactory; subclasses override CreateLocatorCore rather than this
        /// entry point.
        /// </summary>
        internal ImageLocator CreateImageLocator()
        {
            return CreateLocatorCore();

        }
        protected virtual ImageLocator CreateLocatorCore()
        {
            return new LocalImageLocator(Name, Image);
        }

        /// <summary>
        /// Leaves image null until the Image getter decodes the bytes.
        /// </summary>
        internal ImageInfo(byte[] imdata)
        {
            name = string.Empty;
            this.imdata = imdata;
        }
        public ImageInfo(string name, Image image)
        {
            this.name = name;
            this.image = image;
        }

        /// <summary>
        /// Copies only the image data; Name and the cached bitmap keep their current values.
        /// </summary>
        internal void Assign(ImageInfo imageInfo)
        {
            imdata = imageInfo.imdata;
            image = imageInfo.image;
        }

        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        [Browsable(false)]
        public System.Drawing.Image Image
        {
            get
            {
                // The bytes are decoded once and then released, so later reads return the same
                // decoded instance.
                if (imdata != null)
                {
                    MemoryStream ms = new MemoryStream(imdata);
                    image = ImageTool.ImageFromStream(ms);
                    imdata = null;
                }
                return image;
            }
            set
            {
                image = value;
                // Clearing pending bytes stops a later getter call from replacing this assigned
                // image with stale data.
                imdata = null;
            }
        }

        public float HorizontalResolution
        {
            // This and the metadata properties below read through Image, so they trigger decoding
            // and need a non-null image.
            get { return Image.HorizontalResolution; }
        }
        public System.Drawing.Size PhysicalDimension
        {
            get { return Image.Size; }
        }
        public System.Drawing.Imaging.PixelFormat PixelFormat
        {
            get { return Image.PixelFormat; }
        }
        public System.Drawing.Imaging.ImageFormat RawFormat
        {
            get { return Image.RawFormat; }
        }
        public System.Drawing.Size Size
        {
            get { return Image.Size; }
        }
        public float VerticalResolution
        {
            get { return Image.VerticalResolution; }
        }

        [Browsable(false)]
        public virtual bool ShouldSerialize
        {
            get { return true; }
        }

        Image IImageInfo<Image>.RenderBitmap(Size size, ISvgPaletteProvider paletteProvider)
        {
            // Size and palette are ignored; the stored raster image is returned as is.
            return Image;
        }
        ImageCollectionItemKind IImageInfo<Image>.Kind
        {
            get { return ImageCollectionItemKind.Raster; }
            // The setter discards its value, so Kind always reads back as Raster.
            set { }
        }
        object IImageInfo<Image>.Bitmap
        {
            // The copy is made on first read and then cached; assigning Image later does not
            // refresh it.
            get { return bitmap = bitmap ?? new Bitmap(Image); }
            set { bitmap = value; }
        }
    }

    public class ProjectImageInfo : ImageInfo, IProjectImageInfo<Image>
    {
        string originalResName;

        protected override ImageLocator CreateLocatorCore()
        {
            // A known Type takes precedence over its string name when building the locator.
            if (ParentType != null)
                return new ProjectImageLocator(ParentType, ResourceName, Name, Image);
            return new ProjectImageLocator(ParentTypeString, ResourceName, Name, Image);
        }

        public ProjectImageInfo(string name, Image image, Type parentType)
            : this(name, image, parentType, null)
        { }
        public ProjectImageInfo(string name, Image image, Type parentType, string resName)
            : base(name, image)
        {
            ParentType = parentType;
            originalResName = resName;
        }

        public ProjectImageInfo(string name, Image image, string parentTypeString)
            : this(name, image, parentTypeString, null)
        { }
        public ProjectImageInfo(string name, Image image, string parentTypeString, string resName)
            : base(name, image)
        {
            ParentTypeString = parentTypeString;
            originalResName = resName;
        }

        public void SetResName(string resName)
        {
            originalResName = resName;
        }


        public string ResourceName
        {
            // Falls back to Name when no resource name was given or it is empty.
            get { return string.IsNullOrEmpty(originalResName) ? Name : originalResName; }
        }

        public new string Name
        {
            get { return base.Name; }
            set { base.Name = value; }
        }
        [Browsable(false)]
        public Type ParentType { get; private set; }
        [Browsable(false)]
        public string ParentTypeString { get; private set; }

        [Browsable(false)]
        public override bool ShouldSerialize
        {
            get { return false; }
        }

        Type IProjectImageInfo<Image>.ResourceType
        {
            get { return ParentType; }
            set { ParentType = value; }
        }
        string IProjectImageInfo<Image>.ResourceName
        {
            // Through this interface, ResourceName reads and writes Name, not the stored resource
            // name.
            get { return Name; }
            set { Name = value; }
        }

        /// <summary>
        /// Equality compares the parent type and the effective resource name only, never
        /// pixels.
        /// </summary>
        public override bool Equals(object obj)
        {
            ProjectImageInfo info = obj as ProjectImageInfo;
            if (info == null)
                return false;
            return info.ParentType == ParentType && info.ResourceName == ResourceName;
        }
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }

    public class DXGalleryImageInfo : ImageInfo
    {
        string uri;

        protected override ImageLocator CreateLocatorCore()
        {
            // The locator carries only the name and URI, not the image held here.
            return new XtraImageLocator(Name, Uri);
        }


        public DXGalleryImageInfo(string name, string uri, Image image)
            : base(name, image)
        {
            this.uri = uri;
        }

        public string Uri { get { return uri; } }

        [Browsable(false)]
        public override bool ShouldSerialize
        {
            get { return false; }
        }
    }

    public class SolutionImageInfo : ImageInfo, IProjectReferenceImageInfo<Image>
    {
        string assemblyName;
        string path;

        protected override ImageLocator CreateLocatorCore()
        {
            // Built from assembly name, key and path; the in-memory image is not passed along.
            return new AssemblyImageLocator(AssemblyName, Name, Path);
        }

        public SolutionImageInfo(string name, Image image, string assemblyName, string path)
            : base(name, image)
        {
            this.assemblyName = assemblyName;
            this.path = path;
        }

        public string Path { get { return path; } }
        public string AssemblyName { get { return assemblyName; } }

        [Browsable(false)]
        public override bool ShouldSerialize
        {
            get { return false; }
        }

        string IProjectReferenceImageInfo<Image>.AssemblyName
        {
            get { return assemblyName; }
            set { assemblyName = value; }
        }
        string IProjectReferenceImageInfo<Image>.ManifestResourceName
        {
            get { return path; }
            set { path = value; }
        }

        public override bool Equals(object obj)
        {
            SolutionImageInfo info = obj as SolutionImageInfo;
            if (info == null)
                return false;
            // Two infos are equal when assembly name and path match, whatever their names or
            // pixels.
            return info.AssemblyName == AssemblyName && info.Path == Path;
        }
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }
}
