/*
 * Holds the image settings for a tooltip item. It adds an index or key into an image collection,
 * an alignment and an image-to-text gap to the base image options. The base class reads these
 * values back through the GetImageIndex, GetImageKey and GetImageCollection overrides. Assign,
 * reset and serialize-check cover the added fields, and binary serialization stores each setting
 * under a name.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Drawing.Design;
using System.Runtime.Serialization;
using CYMENEX.Utils;
using CYMENEX.XtraEditors.DXErrorProvider.Design;
using CYMENEX.Utils.Design;
using CYMENEX.Utils.Serializing;
using CYMENEX.Utils.Svg;
using CYMENEX.XtraEditors;

namespace CYMENEX.Utils {
	[Serializable, TypeConverter(typeof(BinaryTypeConverterExpandable))]
	public class ToolTipItemImageOptions : ImageOptions, ISerializable {
		/// <summary>
		/// Used as the field start value, the reset value and the ShouldSerializeCore comparison.
		/// It matches the DefaultValue(14) on ImageToTextDistance.
		/// </summary>
		internal const int DefaultImageToTextDistance = 14;
		int imageIndexCore = -1;
		string imageKeyCore = string.Empty;
		int imageToTextDistanceCore = DefaultImageToTextDistance;
		object imagesCore;
		ToolTipImageAlignment alignmentCore;
		public ToolTipItemImageOptions() : base() { }
		[Localizable(true),
   Editor("CYMENEX.Utils.Design.DXImageEditor, CYMENEX.Design, Culture=neutral", typeof(UITypeEditor))]
		public override Image Image {
			get { return base.Image; }
			set { base.Image = value; }
		}
		[Localizable(true),
   Editor("CYMENEX.Utils.Design.DxImageUriEditor, CYMENEX.Design, Culture=neutral", typeof(UITypeEditor))]
		public override DxImageUri ImageUri {
			get { return base.ImageUri; }
			set { base.ImageUri = value; }
		}
		[Localizable(true),
   Editor("CYMENEX.Utils.Design.SvgImageEditor, CYMENEX.Design, Culture=neutral", typeof(UITypeEditor))]
		public override SvgImage SvgImage { get { return base.SvgImage; } set { base.SvgImage = value; } }
		[Localizable(true)]
		public override Size SvgImageSize { get { return base.SvgImageSize; } set { base.SvgImageSize = value; } }
		[
		DefaultValue(14),
   Description("Gets or sets the indentation of the text from the image."),
		DXCategory("Layout")]
		public int ImageToTextDistance {
			get { return imageToTextDistanceCore; }
			// Negative values are clamped, so -5 is stored as 0.
			set { SetValue(ref imageToTextDistanceCore, Math.Max(0, value), "ImageToTextDistance"); }
		}
		[
		DefaultValue(-1),
   Description("Gets or sets the index of the image in the ToolTipItemImageOptions.Images collection."),
		DXCategory("Appearance"),
		ImageList("Images"),
   Editor(typeof(CYMENEX.Utils.Design.ImageIndexesEditor), typeof(UITypeEditor)),
		Localizable(true)]
		public int ImageIndex {
			get { return GetImageIndex(); }
			// Every negative value becomes -1, so -3 is stored as -1, the same as the default.
			set { SetValue(ref imageIndexCore, value < 0 ? -1 : value, "ImageIndex"); }
		}
		/// <summary>
		/// The base options read the index from this class's field.
		/// </summary>
		protected override int GetImageIndex() {
			return imageIndexCore;
		}
		[
		DefaultValue(""),
   Description("Gets or sets the name of the image in the ToolTipItemImageOptions.Images collection."),
		DXCategory("Appearance"),
		ImageList("Images"),
   Editor(typeof(CYMENEX.Utils.Design.ImageKeysEditor), typeof(UITypeEditor)),
		Localizable(true)
		]
		public string ImageKey {
			get { return GetImageKey(); }
			set { SetValue(ref imageKeyCore, value, "ImageKey"); }
		}
		protected override string GetImageKey() {
			return imageKeyCore;
		}
		[DefaultValue(null),
   Description("Gets or sets the collection of images that can be displayed in the tooltip."),
		DXCategory("Appearance"),
   TypeConverter(typeof(CYMENEX.Utils.Design.ImageCollectionImagesConverter))]
		public object Images { get { return GetImageCollection(); } set { SetValue(ref imagesCore, value, "Images"); } }
		protected override object GetImageCollection() {
			return imagesCore;
		}
		[DefaultValue(ToolTipImageAlignment.Default),
   Description("Gets or sets whether the image is aligned at the left or right edge of the tooltip."),
		DXCategory("Layout")]
		public ToolTipImageAlignment Alignment { get { return alignmentCore; } set { SetValue(ref alignmentCore, value, "Alignment"); } }
		/// <summary>
		/// Tooltip-specific fields are copied only when the source is the same type. Index, key and
		/// alignment go through their setters. Images and distance are written straight to the
		/// fields, so SetValue is not called for them.
		/// </summary>
		protected override void AssignCore(ImageOptions source) {
			base.AssignCore(source);
			if(source is ToolTipItemImageOptions) {
				var options = source as ToolTipItemImageOptions;
				ImageIndex = options.ImageIndex;
				ImageKey = options.ImageKey;
				Alignment = options.Alignment;
				// The target then refers to the same images object as the source.
				imagesCore = options.Images;
				imageToTextDistanceCore = options.ImageToTextDistance;
			}
		}
		/// <summary>
		/// Puts all five added fields back to their start values.
		/// </summary>
		protected override void ResetCore() {
			base.ResetCore();
			imageIndexCore = -1;
			imageKeyCore = string.Empty;
			imagesCore = null;
			alignmentCore = ToolTipImageAlignment.Default;
			imageToTextDistanceCore = DefaultImageToTextDistance;
		}
		protected override bool ShouldSerializeCore() {
			// Index, key and images are not checked here. With the base false, Alignment Default
			// and a distance of 20, the result is true because 20 differs from 14.
			return base.ShouldSerializeCore() || Alignment != ToolTipImageAlignment.Default || !(ImageToTextDistance == DefaultImageToTextDistance);
		}
		#region Serialization
		/// <summary>
		/// Starts from defaults, then applies each entry that matches a known name and ignores the
		/// rest. Absent entries keep their defaults. Values pass through the property setters, so a
		/// stored ImageIndex of -7 becomes -1.
		/// </summary>
		private ToolTipItemImageOptions(SerializationInfo info, StreamingContext context)
			: this() {
			SerializationInfoEnumerator enumerator = info.GetEnumerator();
			while (enumerator.MoveNext()) {
				SerializationEntry current = enumerator.Current;
				switch (current.Name) {
					case "SvgImage":
						this.SvgImage = (SvgImage)info.GetValue(current.Name, typeof(SvgImage));
						break;
					case "SvgImageSize":
						this.SvgImageSize = (Size)info.GetValue(current.Name, typeof(Size));
						break;
					case "Image":
						this.Image = (Image)info.GetValue(current.Name, typeof(Image));
						break;
					case "Alignment":
						this.Alignment = (ToolTipImageAlignment)info.GetValue(current.Name, typeof(ToolTipImageAlignment));
						break;
					case "ImageIndex":
						this.ImageIndex = info.GetInt32(current.Name);
						break;
					case "ImageKey":
						this.ImageKey = info.GetString(current.Name);
						break;
					case "ImageToTextDistance":
						this.ImageToTextDistance = info.GetInt32(current.Name);
						break;
					case "ImageUri":
						// The Uri string is written into the existing ImageUri object only when
						// the base class supplies one.
						if (ImageUri != null)
							this.ImageUri.Uri = info.GetString(current.Name);
						break;
				}
			}
		}
		/// <summary>
		/// SvgImage, Image and ImageUri are written only when non-null, and the other five are
		/// always written. The names must match the cases in the deserialization constructor.
		/// </summary>
		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context) {
			if (this.SvgImage != null)
				info.AddValue("SvgImage", this.SvgImage, typeof(SvgImage));
			if (this.Image != null)
				info.AddValue("Image", this.Image, typeof(Image));
			if (this.ImageUri != null)
				info.AddValue("ImageUri", this.ImageUri.Uri, typeof(string));
			info.AddValue("SvgImageSize", this.SvgImageSize, typeof(Size));
			info.AddValue("Alignment", this.Alignment, typeof(ToolTipImageAlignment));
			info.AddValue("ImageIndex", this.ImageIndex, typeof(int));
			info.AddValue("ImageKey", this.ImageKey, typeof(string));
			info.AddValue("ImageToTextDistance", this.ImageToTextDistance, typeof(int));
		}
		#endregion
	}
}
