/*
 * Defines image locators that resolve an image from a static resource property by reflection, a
 * gallery path, an assembly image cache or a held instance. It also defines the type converters
 * that turn locators and DPI-aware images into InstanceDescriptors, so that designer serialization
 * can emit constructor calls. The locator converters pick a constructor from the runtime types of
 * the arguments they collect, so each argument list must line up with a public constructor of the
 * locator type.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;

namespace CYMENEX.Utils
{
    [DesignerSerializer("CYMENEX.Utils.Design.ProjectImageLocatorCodeDomSerializer, CYMENEX.Design, Culture=neutral", "System.ComponentModel.Design.Serialization.CodeDomSerializer, System.Design, Version=4.0.0.0, Culture=neutral")]
    [TypeConverter(typeof(ProjectImageLocatorConverter))]
    public class ProjectImageLocator : ImageLocatorBase
    {
        /// <summary>
        /// Exactly one of resourceType or resourceString is set, depending on which constructor was
        /// used; the other stays null.
        /// </summary>
        readonly Type resourceType;
        readonly string resourceString;
        readonly string propertyName;
        Image image;

        public ProjectImageLocator(string resourceString, string propertyName, string imageKey)
            : this(resourceString, propertyName, imageKey, null)
        {
        }
        public ProjectImageLocator(string resourceString, string propertyName, string imageKey, Image image)
            : base(imageKey)
        {
            this.resourceString = resourceString;
            this.propertyName = propertyName;
            this.image = image;
        }
        public ProjectImageLocator(Type resourceType, string propertyName, string imageKey)
            : this(resourceType, propertyName, imageKey, null)
        {
        }
        public ProjectImageLocator(Type resourceType, string propertyName, string imageKey, Image image)
            : base(imageKey)
        {
            this.resourceType = resourceType;
            this.propertyName = propertyName;
            this.image = image;
        }

        protected override bool IsLocalCore { get { return false; } }
        protected override Image LoadImageCore(IDPIAwareImage awareImage)
        {
            // Reads a public or non-public static property named PropertyName. A null ResourceType
            // or a missing property gives null, so the lookup runs again on the next call until it
            // yields an image, which is then cached.
            if (image == null)
                image = (Image)ResourceType?.GetProperty(PropertyName, BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)?.GetValue(null, null);
            return image;
        }

        public Type ResourceType { get { return resourceType; } }
        public string ResourceString { get { return resourceString; } }
        public string PropertyName { get { return propertyName; } }

    }

    [TypeConverter(typeof(XtraImageLocatorConverter))]
    public class XtraImageLocator : ImageLocatorBase
    {
        readonly string imagePath;

        public XtraImageLocator(string imageKey, string imagePath)
            : base(imageKey)
        {
            this.imagePath = imagePath;
        }

        /// <summary>
        /// Each call goes to the gallery provider; no image is cached here.
        /// </summary>
        protected override bool IsLocalCore { get { return false; } }
        protected override Image LoadImageCore(IDPIAwareImage awareImage)
        {
            return DxImageAssemblyUtil.ImageProvider.GetImageByPath(ImagePath);
        }

        public string ImagePath { get { return imagePath; } }
    }

    [TypeConverter(typeof(AssemblyImageLocatorConverter))]
    public class AssemblyImageLocator : ImageLocatorBase
    {
        readonly string assemblyName;
        readonly string imagePath;

        public AssemblyImageLocator(string assemblyName, string imageKey, string imagePath)
            : base(imageKey)
        {
            this.assemblyName = assemblyName;
            this.imagePath = imagePath;
        }

        protected override bool IsLocalCore { get { return false; } }
        protected override Image LoadImageCore(IDPIAwareImage awareImage)
        {
            return ImageCollectionImageCache.Cache.GetImage(AssemblyName, ImagePath, false);
        }

        public string AssemblyName { get { return assemblyName; } }
        public string ImagePath { get { return imagePath; } }
    }

    /// <summary>
    /// Returns a fixed in-memory image but still reports itself as non-local.
    /// </summary>
    class InnerImageLocator : ImageLocatorBase
    {
        readonly Image image;

        public InnerImageLocator(string imageKey, Image image)
            : base(imageKey)
        {
            this.image = image;
        }

        protected override bool IsLocalCore { get { return false; } }
        protected override Image LoadImageCore(IDPIAwareImage awareImage)
        {
            return image;
        }
    }

    static class ImageLocatorFactory
    {
        public static ImageLocator Create(ImageInfo image)
        {
            Guard.ArgumentNotNull(image, "image");
            // The info's virtual CreateLocatorCore picks the locator kind, for example a
            // ProjectImageInfo yields a ProjectImageLocator.
            return image.CreateImageLocator();
        }
    }

    public abstract class DPIAwareImageConverterBase<TObject> : ExpandableObjectConverter
        where TObject : DPIAwareImageBase
    {
        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            // Claiming InstanceDescriptor support lets the designer ask for constructor-based
            // serialization.
            if (destinationType == typeof(InstanceDescriptor))
                return true;
            return base.CanConvertTo(context, destinationType);
        }
        public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
        {
            TObject image = value as TObject;
            // Other values or target types fall back to ExpandableObjectConverter.
            if (image != null && destinationType == typeof(InstanceDescriptor))
                return CreateInstanceDescriptor(image);
            return base.ConvertTo(context, culture, value, destinationType);
        }

        protected abstract InstanceDescriptor CreateInstanceDescriptor(TObject image);

        protected ConstructorInfo GetConstructor(params Type[] typeList)
        {
            // Reflection matches public instance constructors only and returns null when none
            // fits.
            return typeof(TObject).GetConstructor(typeList);
        }
    }

    public class DefaultImageConverter : DPIAwareImageConverterBase<DefaultImage>
    {
        protected override InstanceDescriptor CreateInstanceDescriptor(DefaultImage image)
        {
            // An image with variants is emitted through the (locator, variant array) constructor;
            // otherwise only the locator is passed.
            if (image.ImageList.Any())
                return new InstanceDescriptor(GetConstructor(typeof(ImageLocatorBase), typeof(DPIAwareImage[])), new object[] { image.ImageLocator, image.ImageList.ToArray() });
            else
                return new InstanceDescriptor(GetConstructor(typeof(ImageLocatorBase)), new object[] { image.ImageLocator });
        }
    }

    public class DPIAwareImageConverter : DPIAwareImageConverterBase<DPIAwareImage>
    {
        protected override InstanceDescriptor CreateInstanceDescriptor(DPIAwareImage image)
        {
            var constructor = GetConstructor(typeof(ImageLocatorBase), typeof(int));
            // Throws if DPIAwareImage has no public (ImageLocatorBase, int) constructor.
            if (constructor == null)
                throw new Exception();
            return new InstanceDescriptor(constructor, new object[] { image.ImageLocator, image.DPI });
        }
    }

    public abstract class ImageLocatorConverterBase<TLocator> : TypeConverter
        where TLocator : ImageLocatorBase
    {
        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            if (destinationType == typeof(InstanceDescriptor))
                return true;
            return base.CanConvertTo(context, destinationType);
        }
        public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
        {
            TLocator locator = value as TLocator;
            if (locator != null && destinationType == typeof(InstanceDescriptor))
            {
                object[] arg = GetArgumentList(locator);
                // The constructor is chosen from each argument's runtime type, so every argument
                // must be non-null, or GetType throws.
                var constructor = typeof(TLocator).GetConstructor(arg.Select(x => x.GetType()).ToArray());
                if (constructor == null)
                    throw new Exception();
                return new InstanceDescriptor(constructor, arg);
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }

        protected abstract object[] GetArgumentList(TLocator locator);
    }

    public class LocalImageLocatorConverter : ImageLocatorConverterBase<LocalImageLocator>
    {
        protected override object[] GetArgumentList(LocalImageLocator locator)
        {
            // Only the key is emitted, so the generated constructor call carries no image data.
            return new object[] { locator.ImageKey };
        }
    }

    public class ProjectImageLocatorConverter : ImageLocatorConverterBase<ProjectImageLocator>
    {
        protected override object[] GetArgumentList(ProjectImageLocator locator)
        {
            // The Type overload is preferred; otherwise the string name selects the string-based
            // constructor.
            if (locator.ResourceType != null)
                return new object[] { locator.ResourceType, locator.PropertyName, locator.ImageKey };
            return new object[] { locator.ResourceString, locator.PropertyName, locator.ImageKey };
        }
    }

    public class XtraImageLocatorConverter : ImageLocatorConverterBase<XtraImageLocator>
    {
        protected override object[] GetArgumentList(XtraImageLocator locator)
        {
            // The order matches the (imageKey, imagePath) constructor.
            return new object[] { locator.ImageKey, locator.ImagePath };
        }
    }

    public class AssemblyImageLocatorConverter : ImageLocatorConverterBase<AssemblyImageLocator>
    {
        protected override object[] GetArgumentList(AssemblyImageLocator locator)
        {
            // The order matches the (assemblyName, imageKey, imagePath) constructor.
            return new object[] { locator.AssemblyName, locator.ImageKey, locator.ImagePath };
        }
    }
}
