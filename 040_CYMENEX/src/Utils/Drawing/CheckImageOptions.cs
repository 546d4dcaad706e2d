/*
 * Holds the images for a three-state check control: grayed, checked and unchecked. Each state can
 * come from a raster Image, an SvgImage, a DxImageUri, or an index or key into the shared Images
 * collection. The grayed state reuses the single image slot that ImageOptions already has, and the
 * checked and unchecked states keep their own fields. For each state, the size, image and SVG
 * getters try the sources in a fixed order: SVG first, then raster, then URI, then collection.
 * AssignCore, ResetCore and ShouldSerializeCore cover the checked and unchecked fields and leave
 * the grayed slot to the base class.
 */
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using CYMENEX.Utils.Design;
using CYMENEX.Utils;
using CYMENEX.Utils.Svg;
using CYMENEX.XtraEditors;
namespace CYMENEX.Utils.Drawing {
	/// <summary>
	/// The grayed state keeps no fields of its own here. Its image, SVG and URI are the base
	/// ImageCore, SvgImageCore and ImageUriCore, and its index and key reach the base through
	/// GetImageIndex and GetImageKey.
	/// </summary>
	public class CheckImageOptions : ImageOptions {
		/// <summary>
		/// An index of -1 means no collection image is chosen. The index setters turn every
		/// negative value into -1.
		/// </summary>
		int imageIndexGrayedCore = -1;
		string imageKeyGrayedCore = string.Empty;
		int imageIndexCheckedCore = -1;
		string imageKeyCheckedCore = string.Empty;
		int imageIndexUncheckedCore = -1;
		string imageKeyUncheckedCore = string.Empty;
		/// <summary>
		/// Typed as object so that any collection the ImageCollection helpers accept can be stored.
		/// The grayed, checked and unchecked states all share it.
		/// </summary>
		object imagesCore;
		Image imageCheckedCore;
		SvgImage svgImageCheckedCore;
		/// <summary>
		/// A cached renderer built from svgImageCheckedCore by OnSvgImageCheckedChanged. The size
		/// and image getters test this field, not the SvgImage, to decide whether the SVG path
		/// applies.
		/// </summary>
		SvgBitmap svgBitmapCheckedCore;
		DxImageUri imageUriCheckedCore;
		Image imageUncheckedCore;
		SvgImage svgImageUncheckedCore;
		SvgBitmap svgBitmapUncheckedCore;
		/// <summary>
		/// Stays null until ImageUriUnchecked is first read, because that getter creates the object
		/// on demand.
		/// </summary>
		DxImageUri imageUriUncheckedCore;
		/// <summary>
		/// Only the checked and unchecked URIs are unhooked and disposed here, and only if they
		/// were ever created. The handler is removed before Dispose so a late Changed event cannot
		/// reach this object. The grayed URI is not touched in this override.
		/// </summary>
		protected override void OnDisposing() {
			if(imageUriUncheckedCore != null) {
				imageUriUncheckedCore.Changed -= new ImageUriChangedEventHandler(this.OnImageUriChanged);
				imageUriUncheckedCore.Dispose();
			}
			if(imageUriCheckedCore != null) {
				imageUriCheckedCore.Changed -= new ImageUriChangedEventHandler(this.OnImageUriChanged);
				imageUriCheckedCore.Dispose();
			}
			base.OnDisposing();
		}
		#region Images
		[
		Description(""),
		DXCategory("Appearance"),
		DefaultValue(null),
		TypeConverter(typeof(ImageCollectionImagesConverter)),
		]
		public object Images {
			get { return imagesCore; }
			set {
				SetValue(ref imagesCore, value, "Images");
			}
		}
		/// <summary>
		/// Returns the same shared collection for all three states, so the base lookups and the
		/// checked and unchecked lookups read the same list.
		/// </summary>
		protected override object GetImageCollection() {
			return imagesCore;
		}
		/// <summary>
		/// These overrides make the base index and key resolution work on the grayed state, so the
		/// no-argument GetActualImageIndex() resolves the grayed image.
		/// </summary>
		protected override int GetImageIndex() { return ImageIndexGrayed; }
		protected override string GetImageKey() { return ImageKeyGrayed; }
		#endregion Images
		#region GetActualImageIndexChecked
		[
		EditorBrowsable(EditorBrowsableState.Never),
		DXHelpExclude(true)
		]
		public virtual int GetActualImageIndexChecked() {
			// Resolves the checked state through the base resolver, using the checked index and
			// key instead of the grayed pair.
			return GetActualImageIndex(ImageIndexChecked, ImageKeyChecked, null);
		}
		#endregion GetActualImageIndexChecked
		#region GetActualImageIndexUnchecked
		[
		EditorBrowsable(EditorBrowsableState.Never),
		DXHelpExclude(true)
		]
		public virtual int GetActualImageIndexUnchecked() {
			return GetActualImageIndex(ImageIndexUnchecked, ImageKeyUnchecked, null);
		}
		#endregion GetActualImageIndexUnchecked
		#region Image
		[
		Browsable(false),
		EditorBrowsable(EditorBrowsableState.Never),
		DXHelpExclude(true)
		]
		public override bool HasImage { get { return HasImageGrayed || HasImageChecked || HasImageUnchecked; } }
		[
		Browsable(false),
		EditorBrowsable(EditorBrowsableState.Never),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
		]
		public override Image Image { get { return ImageCore; } set { } }
		[
		Browsable(false),
		EditorBrowsable(EditorBrowsableState.Never),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
		]
		public override SvgImage SvgImage { get { return SvgImageCore; } set { } }
		[
		Browsable(false),
		EditorBrowsable(EditorBrowsableState.Never),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
		]
		public override DxImageUri ImageUri { get { return ImageUriCore; } set { } }
		#endregion Image
		#region ImageUri
		/// <summary>
		/// The base call sets the client for the grayed URI. The checked and unchecked URIs get the
		/// client only if they already exist, because a new URI picks up clientCore when the lazy
		/// getter creates it.
		/// </summary>
		protected override void SetImageUriClientCore(IDXImageUriClient client) {
			base.SetImageUriClientCore(client);
			if(imageUriCheckedCore != null) ImageUriChecked.SetClient(client);
			if(imageUriUncheckedCore != null) ImageUriUnchecked.SetClient(client);
		}
		/// <summary>
		/// All three URIs share this handler, so the sender decides which property name is
		/// reported. Any sender that is neither the checked nor the unchecked field is reported as
		/// ImageUriGrayed.
		/// </summary>
		protected override void OnImageUriChanged(object sender, ImageUriChangedEventArgs e) {
			string propertyName = "ImageUriGrayed";
			if(sender == imageUriCheckedCore) propertyName = "ImageUriChecked";
			if(sender == imageUriUncheckedCore) propertyName = "ImageUriUnchecked";
			OnObjectChanged(propertyName, sender as DxImageUri, sender as DxImageUri, true);
		}
		#endregion ImageUri
		#region Grayed
		[
		Browsable(false),
		DXHelpExclude(true)
		]
		public bool HasImageGrayed {
			get { return ImageGrayed != null || SvgImageGrayed != null || HasImageUriGrayedImage || HasImageCollectionImageGrayed; }
		}
		[
		Browsable(false),
		DXHelpExclude(true)
		]
		public bool HasImageUriGrayedImage {
			// Tests the base URI field directly instead of going through ImageUriGrayed.
			get { return ImageUriCore != null && !ImageUriCore.IsEmpty; }
		}
		[
		Browsable(false),
		DXHelpExclude(true)
		]
		public virtual bool HasSvgImageGrayed {
			get {
				// Checks the direct SVG, then an SVG behind the grayed URI, then an SVG in the
				// collection at the resolved grayed index.
				return SvgImageGrayed != null || (this.HasImageUriGrayedImage && this.ImageUriGrayed.HasSvgImage) ||
					ImageCollection.IsSvgImageExists(GetImageCollection(), GetActualImageIndex());
			}
		}
		#region ImageGrayed
		[
		Description(""),
		DXCategory("Appearance"),
		DefaultValue(null),
		Editor("CYMENEX.Utils.Design.DXImageEditor, CYMENEX.Design, Culture=neutral", typeof(UITypeEditor))
		]
		public Image ImageGrayed {
			get { return ImageCore; }
			set {
				ImageCore = value;
			}
		}
		#endregion ImageGrayed
		#region SvgImageGrayed
		[
		Description(""),
		DXCategory("Appearance"),
		DefaultValue(null),
		Editor("CYMENEX.Utils.Design.SvgImageEditor, CYMENEX.Design, Culture=neutral", typeof(UITypeEditor))
		]
		public SvgImage SvgImageGrayed {
			get { return SvgImageCore; }
			set {
				SvgImageCore = value;
			}
		}
		#endregion SvgImageGrayed
		#region ImageUriGrayed
		[
		Description(""),
		DXCategory("Appearance"),
		Editor("CYMENEX.Utils.Design.DxImageUriEditor, CYMENEX.Design, Culture=neutral", typeof(UITypeEditor)),
		TypeConverter(typeof(ExpandableObjectConverter)),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Content)
		]
		public DxImageUri ImageUriGrayed {
			// Reads through base.ImageUri because this class overrides ImageUri with a no-op
			// setter, and writes to ImageUriCore directly for the same reason.
			get { return base.ImageUri; }
			set {
				ImageUriCore = value;
			}
		}
		/// <summary>
		/// Follows the designer's ShouldSerialize/Reset naming pattern. It returns false when there
		/// is no URI object at all.
		/// </summary>
		private bool ShouldSerializeImageUriGrayed() {
			return ImageUriCore != null && ImageUriCore.ShouldSerialize();
		}
		private void ResetImageUriGrayed() {
			if(ImageUriCore != null) ImageUriCore.Reset();
		}
		#endregion ImageUriGrayed
		#region ImageIndexGrayed
		[
		Description(""),
		DXCategory("Appearance"),
		DefaultValue(-1),
		Editor(typeof(ImageIndexesEditor), typeof(UITypeEditor)),
		ImageList("Images")
		]
		public int ImageIndexGrayed {
			get { return imageIndexGrayedCore; }
			set {
				// Clamps before storing. For example, -5 is stored as -1 and 3 is stored as 3.
				// Indexes above the collection size are kept and are only checked when an image is
				// looked up.
				SetValue(ref imageIndexGrayedCore, value < 0 ? -1 : value, "ImageIndexGrayed");
			}
		}
		protected bool HasImageCollectionImageGrayed {
			// Uses the resolved index, which accounts for the grayed key as well as the index, and
			// asks whether the collection actually holds an image there.
			get { return ImageCollection.IsImageListImageExists(GetImageCollection(), GetActualImageIndex()); }
		}
		#endregion ImageIndexGrayed
		#region ImageKeyGrayed
		[
		Description(""),
		DXCategory("Appearance"),
		DefaultValue(""),
		Editor(typeof(ImageKeysEditor), typeof(UITypeEditor)),
		ImageList("Images")
		]
		public string ImageKeyGrayed {
			get { return imageKeyGrayedCore; }
			set {
				SetValue(ref imageKeyGrayedCore, value, "ImageKeyGrayed");
			}
		}
		#endregion ImageKeyGrayed
		#endregion Grayed
		#region Checked
		[
		Browsable(false),
		DXHelpExclude(true)
		]
		public bool HasImageChecked {
			get { return ImageChecked != null || SvgImageChecked != null || HasImageUriCheckedImage || HasImageCollectionImageChecked; }
		}
		[
		Browsable(false),
		DXHelpExclude(true)
		]
		public virtual bool HasImageUriCheckedImage {
			// Checks the field for null first so this test never triggers the lazy creation in
			// ImageUriChecked.
			get { return imageUriCheckedCore != null && !ImageUriChecked.IsEmpty; }
		}
		#region ImageChecked
		[
		Description(""),
		DXCategory("Appearance"),
		DefaultValue(null),
		Editor("CYMENEX.Utils.Design.DXImageEditor, CYMENEX.Design, Culture=neutral", typeof(UITypeEditor))
		]
		public Image ImageChecked {
			get { return imageCheckedCore; }
			set { SetValue(ref imageCheckedCore, value, "ImageChecked"); }
		}
		#endregion ImageChecked
		#region SvgImageChecked
		[
		Description(""),
		DXCategory("Appearance"),
		DefaultValue(null),
		Editor("CYMENEX.Utils.Design.SvgImageEditor, CYMENEX.Design, Culture=neutral", typeof(UITypeEditor))
		]
		public SvgImage SvgImageChecked {
			get { return svgImageCheckedCore; }
			set {
				// OnSvgImageCheckedChanged is passed to SetValue as the change handler, which
				// keeps svgBitmapCheckedCore in step with the SVG.
				SetValue(ref svgImageCheckedCore, value, "SvgImageChecked", OnSvgImageCheckedChanged);
			}
		}
		void OnSvgImageCheckedChanged(SvgImage old, SvgImage value) {
			// A new SvgBitmap is built each time the handler runs, and null clears the cache.
			svgBitmapCheckedCore = value != null ? new SvgBitmap(value) : null;
		}
		[
		Browsable(false),
		DXHelpExclude(true)
		]
		public virtual bool HasSvgImageChecked {
			get {
				return SvgImageChecked != null || (this.HasImageUriCheckedImage && this.ImageUriChecked.HasSvgImage) ||
					ImageCollection.IsSvgImageExists(GetImageCollection(), GetActualImageIndexChecked());
			}
		}
		#endregion SvgImageChecked
		#region ImageUriChecked
		[
		Description(""),
		DXCategory("Appearance"),
		Editor("CYMENEX.Utils.Design.DxImageUriEditor, CYMENEX.Design, Culture=neutral", typeof(UITypeEditor)),
		TypeConverter(typeof(ExpandableObjectConverter)),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Content)
		]
		public DxImageUri ImageUriChecked {
			// The getter never returns null. On first read it creates an empty DxImageUri, gives
			// it the current client and subscribes OnImageUriChanged. Code that only wants to test
			// for a URI should read imageUriCheckedCore, as the Has and ShouldSerialize members
			// do.
			get {
				if(imageUriCheckedCore == null) {
					imageUriCheckedCore = new DxImageUri();
					if(clientCore != null) imageUriCheckedCore.SetClient(clientCore);
					imageUriCheckedCore.Changed += new ImageUriChangedEventHandler(this.OnImageUriChanged);
				}
				return imageUriCheckedCore;
			}
			set {
				SetValue(ref imageUriCheckedCore, value, "ImageUriChecked", OnImageUriObjectChanged);
			}
		}
		/// <summary>
		/// The null check on the field keeps serialization checks from creating an empty URI
		/// object.
		/// </summary>
		private bool ShouldSerializeImageUriChecked() {
			return imageUriCheckedCore != null && ImageUriChecked.ShouldSerialize();
		}
		private void ResetImageUriChecked() {
			if(imageUriCheckedCore != null) ImageUriChecked.Reset();
		}
		#endregion ImageUriChecked
		#region ImageIndexChecked
		[
		Description(""),
		DXCategory("Appearance"),
		DefaultValue(-1),
		Editor(typeof(ImageIndexesEditor), typeof(UITypeEditor)),
		ImageList("Images")
		]
		public int ImageIndexChecked {
			get { return imageIndexCheckedCore; }
			set {
				SetValue(ref imageIndexCheckedCore, value < 0 ? -1 : value, "ImageIndexChecked");
			}
		}
		/// <summary>
		/// Uses the same shared collection as the other states, with the index resolved from the
		/// checked index and key.
		/// </summary>
		protected bool HasImageCollectionImageChecked {
			get { return ImageCollection.IsImageListImageExists(GetImageCollection(), GetActualImageIndexChecked()); }
		}
		#endregion ImageIndexChecked  
		#region ImageKeyChecked
		[
		Description(""),
		DXCategory("Appearance"),
		DefaultValue(""),
		Editor(typeof(ImageKeysEditor), typeof(UITypeEditor)),
		ImageList("Images")
		]
		public string ImageKeyChecked {
			get { return imageKeyCheckedCore; }
			set {
				SetValue(ref imageKeyCheckedCore, value, "ImageKeyChecked");
			}
		}
		#endregion ImageKeyChecked
		#endregion Checked
		#region UnChecked
		[
		Browsable(false),
		DXHelpExclude(true)
		]
		public bool HasImageUnchecked {
			get { return ImageUnchecked != null || SvgImageUnchecked != null || HasImageUriUncheckedImage || HasImageCollectionImageUnchecked; }
		}
		[
		Browsable(false),
		DXHelpExclude(true)
		]
		public virtual bool HasImageUriUncheckedImage {
			// Same null-first guard as the checked case, so reading this never creates the
			// unchecked URI.
			get { return imageUriUncheckedCore != null && !ImageUriUnchecked.IsEmpty; }
		}
		#region ImageUnchecked
		[
		Description(""),
		DXCategory("Appearance"),
		DefaultValue(null),
		Editor("CYMENEX.Utils.Design.DXImageEditor, CYMENEX.Design, Culture=neutral", typeof(UITypeEditor))
		]
		public Image ImageUnchecked {
			get { return imageUncheckedCore; }
			set { SetValue(ref imageUncheckedCore, value, "ImageUnchecked"); }
		}
		#endregion ImageUnchecked
		#region SvgImageUnchecked
		[
		Description(""),
		DXCategory("Appearance"),
		DefaultValue(null),
		Editor("CYMENEX.Utils.Design.SvgImageEditor, CYMENEX.Design, Culture=neutral", typeof(UITypeEditor))
		]
		public SvgImage SvgImageUnchecked {
			get { return svgImageUncheckedCore; }
			set {
				SetValue(ref svgImageUncheckedCore, value, "SvgImageUnchecked", OnSvgImageUncheckedChanged);
			}
		}
		void OnSvgImageUncheckedChanged(SvgImage old, SvgImage value) {
			// Rebuilds or clears the cached unchecked renderer whenever SvgImageUnchecked changes
			// through its setter.
			svgBitmapUncheckedCore = value != null ? new SvgBitmap(value) : null;
		}
		[
		Browsable(false),
		DXHelpExclude(true)
		]
		public virtual bool HasSvgImageUnchecked {
			get {
				return SvgImageUnchecked != null || (this.HasImageUriUncheckedImage && this.ImageUriUnchecked.HasSvgImage) ||
					ImageCollection.IsSvgImageExists(GetImageCollection(), GetActualImageIndexUnchecked());
			}
		}
		#endregion SvgImageUnchecked
		#region ImageUriUnchecked
		[
		Description(""),
		DXCategory("Appearance"),
		Editor("CYMENEX.Utils.Design.DxImageUriEditor, CYMENEX.Design, Culture=neutral", typeof(UITypeEditor)),
		TypeConverter(typeof(ExpandableObjectConverter)),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Content)
		]
		public DxImageUri ImageUriUnchecked {
			// Created lazily in the same way as ImageUriChecked: an empty URI with the current
			// client and OnImageUriChanged attached.
			get {
				if(imageUriUncheckedCore == null) {
					imageUriUncheckedCore = new DxImageUri();
					if(clientCore != null) imageUriUncheckedCore.SetClient(clientCore);
					imageUriUncheckedCore.Changed += new ImageUriChangedEventHandler(this.OnImageUriChanged);
				}
				return imageUriUncheckedCore;
			}
			set {
				SetValue(ref imageUriUncheckedCore, value, "ImageUriUnchecked", OnImageUriObjectChanged);
			}
		}
		private bool ShouldSerializeImageUriUnchecked() {
			return imageUriUncheckedCore != null && ImageUriUnchecked.ShouldSerialize();
		}
		private void ResetImageUriUnchecked() {
			if(imageUriUncheckedCore != null) ImageUriUnchecked.Reset();
		}
		#endregion ImageUriUnchecked
		#region ImageIndexUnchecked
		[
		Description(""),
		DXCategory("Appearance"),
		DefaultValue(-1),
		Editor(typeof(ImageIndexesEditor), typeof(UITypeEditor)),
		ImageList("Images")
		]
		public int ImageIndexUnchecked {
			get { return imageIndexUncheckedCore; }
			set {
				SetValue(ref imageIndexUncheckedCore, value < 0 ? -1 : value, "ImageIndexUnchecked");
			}
		}
		protected bool HasImageCollectionImageUnchecked {
			// Existence check in the shared collection at the index resolved from the unchecked
			// index and key.
			get { return ImageCollection.IsImageListImageExists(GetImageCollection(), GetActualImageIndexUnchecked()); }
		}
		#endregion ImageIndexUnchecked
		#region ImageKeyUnchecked
		[
		Description(""),
		DXCategory("Appearance"),
		DefaultValue(""),
		Editor(typeof(ImageKeysEditor), typeof(UITypeEditor)),
		ImageList("Images")
		]
		public string ImageKeyUnchecked {
			get { return imageKeyUncheckedCore; }
			set {
				SetValue(ref imageKeyUncheckedCore, value, "ImageKeyUnchecked");
			}
		}
		#endregion ImageKeyUnchecked
		#endregion UnChecked
		#region GetImageSize
		[EditorBrowsable(EditorBrowsableState.Never)]
		public override Size GetImageSize() {
			// Kept as a plain pass-through and hidden from the editor. GetImageGrayedSize is the
			// named entry point for the grayed state.
			return base.GetImageSize();
		}
		public Size GetImageGrayedSize() {
			return base.GetImageSize();
		}
		/// <summary>
		/// The first source that applies decides the size: the cached SVG bitmap (scaled through
		/// SvgImageSize and ForcedScaleFactor), then the raster's own Size, then the URI, then the
		/// collection entry at the resolved checked index.
		/// </summary>
		public Size GetImageCheckedSize() {
			if(svgBitmapCheckedCore != null)
				return GetSvgImageSize(this.SvgImageChecked, this.SvgImageSize, Size.Empty, true, ForcedScaleFactor);
			else if(ImageChecked != null) return ImageChecked.Size;
			else if(HasImageUriCheckedImage)
				return GetImageFromUriSizeCore(ImageUriChecked, Size.Empty, true);
			else
				return GetImageCollectionImageSizeCore(GetImageCollection(), GetActualImageIndexChecked());
		}
		/// <summary>
		/// Same order as GetImageCheckedSize, applied to the unchecked fields.
		/// </summary>
		public Size GetImageUnheckedSize() {
			if(svgBitmapUncheckedCore != null)
				return GetSvgImageSize(this.SvgImageUnchecked, this.SvgImageSize, Size.Empty, true, ForcedScaleFactor);
			else if(ImageUnchecked != null) return ImageUnchecked.Size;
			else if(HasImageUriUncheckedImage)
				return GetImageFromUriSizeCore(ImageUriUnchecked, Size.Empty, true);
			else
				return GetImageCollectionImageSizeCore(GetImageCollection(), GetActualImageIndexUnchecked());
		}
		#endregion GetImageSize
		#region GetImage
		[EditorBrowsable(EditorBrowsableState.Never)]
		public sealed override Image GetImage(ISvgPaletteProvider palette = null) {
			return base.GetImage(palette);
		}
		[EditorBrowsable(EditorBrowsableState.Never)]
		public sealed override Image GetImage(Size svgImageSize, bool scaleSvgImageSize = true, ISvgPaletteProvider palette = null) {
			return base.GetImage(svgImageSize, scaleSvgImageSize, palette);
		}
		public Image GetImageGrayed(ISvgPaletteProvider palette = null) {
			// Passes Size.Empty with scaling on, so the grayed SVG gets its default size.
			return base.GetImage(Size.Empty, true, palette);
		}
		public Image GetImageChecked(ISvgPaletteProvider palette = null) {
			// The SVG is rendered on every call at the computed size, using the palette after
			// CheckSvgPalette. A raster ImageChecked is returned as the stored instance.
			if(svgBitmapCheckedCore != null)
				return svgBitmapCheckedCore.Render(GetSvgImageSize(SvgImageChecked, SvgImageSize, Size.Empty, true, ForcedScaleFactor), CheckSvgPalette(palette), DefaultBoolean.Default, DefaultBoolean.Default);
			else if(ImageChecked != null) return ImageChecked;
			else if(HasImageUriCheckedImage)
				return GetImageFromUriCore(ImageUriChecked, palette);
			// Used only when there is no SVG bitmap, no raster and no non-empty URI. The
			// collection lookup then decides what comes back.
			return GetImageFromImageCollectionCore(GetImageCollection(), GetActualImageIndexChecked(), Size.Empty, palette);
		}
		public Image GetImageUnchecked(ISvgPaletteProvider palette = null) {
			// Same source order as GetImageChecked, applied to the unchecked fields.
			if(svgBitmapUncheckedCore != null)
				return svgBitmapUncheckedCore.Render(GetSvgImageSize(SvgImageUnchecked, SvgImageSize, Size.Empty, true, ForcedScaleFactor), CheckSvgPalette(palette), DefaultBoolean.Default, DefaultBoolean.Default);
			else if(ImageUnchecked != null) return ImageUnchecked;
			else if(HasImageUriUncheckedImage)
				return GetImageFromUriCore(ImageUriUnchecked, palette);
			return GetImageFromImageCollectionCore(GetImageCollection(), GetActualImageIndexUnchecked(), Size.Empty, palette);
		}
		#endregion GetImage
		#region GetSvgImage
		/// <summary>
		/// Returns an image only when the collection is an SvgImageCollection and the index is in
		/// range. For example, with Count 3, index 2 returns an entry, while 3 or -1 returns null.
		/// Any other collection type also gives null.
		/// </summary>
		protected SvgImage GetSvgImageFromImageCollection(object imageCollection, int imageIndex) {
			if(imageCollection is SvgImageCollection) {
				SvgImageCollection svgImages = imageCollection as SvgImageCollection;
				if(imageIndex < svgImages.Count && imageIndex >= 0) return svgImages[imageIndex];
			}
			return null;
		}
		public SvgImage GetSvgImageChecked() {
			// Reading ImageUriChecked here creates an empty URI object if none exists yet, and
			// that empty URI reports no SVG.
			if(SvgImageChecked != null) return SvgImageChecked;
			else if(ImageUriChecked.HasSvgImage) return ImageUriChecked.SvgImage;
			return GetSvgImageFromImageCollection(GetImageCollection(), GetActualImageIndexChecked());
		}
		public SvgImage GetSvgImageUnchecked() {
			if(SvgImageUnchecked != null) return SvgImageUnchecked;
			else if(ImageUriUnchecked.HasSvgImage) return ImageUriUnchecked.SvgImage;
			return GetSvgImageFromImageCollection(GetImageCollection(), GetActualImageIndexUnchecked());
		}
		/// <summary>
		/// Goes through ImageUriGrayed, so it reads the base URI slot.
		/// </summary>
		public SvgImage GetSvgImageGrayed() {
			if(SvgImageGrayed != null) return SvgImageGrayed;
			else if(ImageUriGrayed.HasSvgImage) return ImageUriGrayed.SvgImage;
			return GetSvgImageFromImageCollection(GetImageCollection(), GetActualImageIndex());
		}
		#endregion GetSvgImage
		/// <summary>
		/// Copies fields directly, bypassing the property setters, so no change handlers run. The
		/// SVG bitmaps are taken by reference from the source rather than rebuilt. When the source
		/// is not a CheckImageOptions, only the base part is copied.
		/// </summary>
		protected override void AssignCore(ImageOptions source) {
			base.AssignCore(source);
			CheckImageOptions opt = source as CheckImageOptions;
			if(opt != null) {
				this.imageCheckedCore = opt.ImageChecked;
				this.imageUncheckedCore = opt.ImageUnchecked;
				this.svgImageCheckedCore = opt.SvgImageChecked;
				this.svgBitmapCheckedCore = opt.svgBitmapCheckedCore;
				this.svgImageUncheckedCore = opt.SvgImageUnchecked;
				this.svgBitmapUncheckedCore = opt.svgBitmapUncheckedCore;
				// The URIs are copied into this object's own DxImageUri instances rather than
				// shared, so they keep this object's Changed subscription and client.
				AssignImageUriChecked(opt);
				AssignImageUriUnchecked(opt);
				this.imagesCore = opt.Images;
				this.imageIndexGrayedCore = opt.ImageIndexGrayed;
				this.imageIndexCheckedCore = opt.ImageIndexChecked;
				this.imageIndexUncheckedCore = opt.ImageIndexUnchecked;
				this.imageKeyGrayedCore = opt.ImageKeyGrayed;
				this.imageKeyCheckedCore = opt.ImageKeyChecked;
				this.imageKeyUncheckedCore = opt.ImageKeyUnchecked;
			}
		}
		protected void AssignImageUriChecked(CheckImageOptions source) {
			// When the source has no URI image, the local URI is reset only if it holds one. This
			// avoids creating an empty object through the lazy getter. Otherwise the getter
			// creates the local URI if needed before Assign copies into it.
			if(!source.HasImageUriCheckedImage) {
				if(HasImageUriCheckedImage) ImageUriChecked.Reset();
			}
			else ImageUriChecked.Assign(source.ImageUriChecked);
		}
		protected void AssignImageUriUnchecked(CheckImageOptions source) {
			if(!source.HasImageUriUncheckedImage) {
				if(HasImageUriUncheckedImage) ImageUriUnchecked.Reset();
			}
			else ImageUriUnchecked.Assign(source.ImageUriUnchecked);
		}
		/// <summary>
		/// Clears the checked and unchecked state back to its defaults: null images and SVGs, -1
		/// indexes and empty keys. URI objects are reset but kept, and those never created stay
		/// null.
		/// </summary>
		protected override void ResetCore() {
			base.ResetCore();
			this.imageCheckedCore = null;
			this.imageUncheckedCore = null;
			if(HasImageUriCheckedImage) ImageUriChecked.Reset();
			if(HasImageUriUncheckedImage) ImageUriUnchecked.Reset();
			this.svgImageCheckedCore = null;
			this.svgBitmapCheckedCore = null;
			this.svgImageUncheckedCore = null;
			this.svgBitmapUncheckedCore = null;
			this.imagesCore = null;
			this.imageIndexGrayedCore = -1;
			this.imageIndexCheckedCore = -1;
			this.imageIndexUncheckedCore = -1;
			this.imageKeyGrayedCore = string.Empty;
			this.imageKeyCheckedCore = string.Empty;
			this.imageKeyUncheckedCore = string.Empty;
		}
		/// <summary>
		/// Reports true if the base does or if any checked or unchecked source is present. The
		/// collection checks count only when the resolved index points at an existing image.
		/// </summary>
		protected override bool ShouldSerializeCore() {
			return base.ShouldSerializeCore() || ImageChecked != null || SvgImageChecked != null || this.HasImageUriCheckedImage ||
				HasImageCollectionImageChecked || ImageUnchecked != null || SvgImageUnchecked != null || this.HasImageUriUncheckedImage ||
				HasImageCollectionImageUnchecked;
		}
	}
}
