/*
 * Describes and draws glyph elements. DrawElementInfo pairs a painter with the info object it
 * paints, plus layout options. The glyph info args hold either a header image-options object or a
 * plain image, together with an image list and index. The painters read GlyphSize first and stop
 * when it is empty. Otherwise they draw the resolved Glyph image, or the image-list entry at
 * ImageIndex when no image resolves. The skinned variants colorize from a parent appearance's fore
 * color and add an SVG palette, and they fall back to plain drawing when no parent appearance is
 * set.
 */
using System.Drawing;
using System.ComponentModel;
using System.Drawing.Design;
using System.Drawing.Imaging;
using CYMENEX.Utils;
using CYMENEX.Skins;
using CYMENEX.Utils.Drawing.ObjectPainters;
using CYMENEX.Utils.Design;
using CYMENEX.Utils.Svg;
using CYMENEX.LookAndFeel;
namespace CYMENEX.Utils.Drawing {
	/// <summary>
	/// Holds one painter and its info object, with the options used to place it. The defaults are
	/// Far alignment, an ElementInterval of 3, Visible true and skin-element colorization allowed.
	/// </summary>
	public class DrawElementInfo {
		ObjectInfoArgs elementInfo;
		ObjectPainter elementPainter;
		System.Drawing.StringAlignment alignment;
		bool requireTotalBounds, allowLessMinimumSize;
		OverlappingMode allowOverlapping;

		public DrawElementInfo(ObjectPainter elementPainter, ObjectInfoArgs elementInfo)
			: this(elementPainter, elementInfo, System.Drawing.StringAlignment.Far) {
		}
		public DrawElementInfo(ObjectPainter elementPainter, ObjectInfoArgs elementInfo, System.Drawing.StringAlignment alignment) {
			this.elementPainter = elementPainter; this.elementInfo = elementInfo;
			this.alignment = alignment;
		}
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public bool HighPriority { get; set; }
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public bool AllowLessMinimumSize { get { return allowLessMinimumSize; } set { allowLessMinimumSize = value; } }
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public bool AllowUseSkinElementColorization { get { return allowUseSkinElementColorization; } set { allowUseSkinElementColorization = value; } }
		bool visible = true;
		public bool Visible { get { return visible; } set { visible = value; } }
		public OverlappingMode AllowOverlapping { get { return allowOverlapping; } set { allowOverlapping = value; } }
		public bool RequireTotalBounds { get { return requireTotalBounds; } set { requireTotalBounds = value; } }
		int elementInterval = 3;
		public int ElementInterval { get { return elementInterval; } set { elementInterval = value; } }
		public System.Drawing.StringAlignment Alignment { get { return alignment; } set { alignment = value; } }
		public VertAlignment VertAlignment { get; set; }
		public ObjectInfoArgs ElementInfo { get { return elementInfo; } set { elementInfo = value; } }
		public ObjectPainter ElementPainter { get { return elementPainter; } set { elementPainter = value; } }
		public bool StretchVertical { get; set; }
		bool allowUseSkinElementColorization = true;
	}

	public class GlyphElementInfoArgs : ObjectInfoArgs {
		/// <summary>
		/// Holds either a HeaderObjectImageOptions or an Image, depending on the constructor used
		/// or on the Glyph setter, and every getter below branches on which one it is.
		/// </summary>
		object glyphCore;
		public GlyphElementInfoArgs(HeaderObjectImageOptions imageOptions) {
			this.glyphCore = imageOptions;
			this.ImageList = imageOptions.Images;
			this.ImageIndex = imageOptions.ImageIndex;
		}
		public GlyphElementInfoArgs(object imageList, int imageIndex, Image glyph) {
			this.glyphCore = glyph;
			this.ImageList = imageList;
			this.ImageIndex = imageIndex;
		}
		public object ImageList { get; set; }
		public int ImageIndex { get; set; }
		public System.Drawing.Image Glyph {
			get {
				// With image options, the glyph is resolved for the current State inside a scope
				// that applies the cache's scale factor. That factor is null when no cache is
				// attached.
				HeaderObjectImageOptions imageOptions = glyphCore as HeaderObjectImageOptions;
				if(imageOptions != null) {
					using(SafeForcedImageOptionsDpiChange hack = SafeForcedImageOptionsDpiChange.Create(imageOptions, Cache?.ScaleFactor)) {
						return imageOptions.GetGlyph(State);
					}
				}
				return glyphCore as Image;
			}
			// Assigning an image replaces the image options entirely, but ImageList and ImageIndex
			// keep whatever values the options supplied at construction.
			set { glyphCore = value; }
		}
		[Browsable(false), EditorBrowsable(EditorBrowsableState.Advanced)]
		public bool IsNonImageListGlyph {
			get {
				HeaderObjectImageOptions imageOptions = glyphCore as HeaderObjectImageOptions;
				if(imageOptions != null) return imageOptions.HasNonImageCollectionImage;
				return glyphCore is Image;
			}
		}
		public Size GlyphSize {
			get {
				HeaderObjectImageOptions imageOptions = glyphCore as HeaderObjectImageOptions;
				// Image options report their own size under the same DPI scope as Glyph. In every
				// other case, ImageCollection sizes the plain image if there is one, or else the
				// image-list entry.
				if(imageOptions != null) {
					using(var scope = SafeForcedImageOptionsDpiChange.Create(imageOptions, Cache?.ScaleFactor))
						return imageOptions.GetImageSize();
				}
				return ImageCollection.GetImageListSize(glyphCore as Image, ImageList, ImageIndex);
			}
		}
	}
	public class SkinnedGlyphElementInfoArgs : GlyphElementInfoArgs, IParentAppearanceDependent {
		public SkinnedGlyphElementInfoArgs(HeaderObjectImageOptions imageOptions) : base(imageOptions) { }
		public SkinnedGlyphElementInfoArgs(object imageList, int imageIndex, Image glyph) : base(imageList, imageIndex, glyph) { }
		#region IParentAppearanceDependent
		public AppearanceObject ParentAppearance { get; set; }
		/// <summary>
		/// Colorized drawing is possible only once a parent appearance is assigned; the skinned
		/// painter checks this before touching ImageAttributes.
		/// </summary>
		public bool IsValid { get { return ParentAppearance != null; } }
		/// <summary>
		/// Rebuilt on each read from the parent's current fore color, so appearance changes take
		/// effect on the next draw.
		/// </summary>
		public ImageAttributes ImageAttributes { get { return ImageColorizer.GetColoredAttributes(ParentAppearance.GetForeColor()); } }
		#endregion
	}

	public class GlyphElementPainter : ObjectPainter {
		public override Rectangle GetObjectClientRectangle(ObjectInfoArgs e) { return e.Bounds; }
		public override Rectangle CalcObjectBounds(ObjectInfoArgs e) { return e.Bounds; }
		public override Rectangle CalcBoundsByClientRectangle(ObjectInfoArgs e, Rectangle client) { return client; }
		/// <summary>
		/// Expects GlyphElementInfoArgs. The minimum bounds are the glyph size anchored at the
		/// origin, e.g. a 16x16 glyph gives (0,0,16,16).
		/// </summary>
		public override Rectangle CalcObjectMinBounds(ObjectInfoArgs e) {
			GlyphElementInfoArgs glyphInfo = e as GlyphElementInfoArgs;
			return new Rectangle(Point.Empty, glyphInfo.GlyphSize);
		}
		public override void DrawObject(ObjectInfoArgs e) {
			GlyphElementInfoArgs glyphInfo = e as GlyphElementInfoArgs;
			Size glyphSize = glyphInfo.GlyphSize;
			// An empty size means there is nothing to draw, so neither the image nor the
			// image-list path runs.
			if(glyphSize.IsEmpty) return;
			Image glyph = glyphInfo.Glyph;
			if(glyph != null) {
				// The whole source image is drawn scaled into Bounds. The final flag is false only
				// for the Disabled state.
				e.Cache.DrawImage(glyph, e.Bounds, new Rectangle(Point.Empty, glyphSize), e.State != ObjectState.Disabled);
				return;
			}
			ImageCollection.DrawImageListImage(e.Cache, glyphInfo.ImageList, glyphInfo.ImageIndex, e.Bounds, e.State != ObjectState.Disabled);
		}
	}
	public class SkinnedGlyphElementPainter : GlyphElementPainter {
		readonly ISkinProvider skinProvider;
		public SkinnedGlyphElementPainter() : this(null) { }
		public SkinnedGlyphElementPainter(ISkinProvider skinProvider) {
			this.skinProvider = skinProvider;
		}
		public override void DrawObject(ObjectInfoArgs e) {
			SkinnedGlyphElementInfoArgs info = e as SkinnedGlyphElementInfoArgs;
			// Without a parent appearance there are no colorizing attributes, so the plain glyph
			// drawing is used.
			if(!info.IsValid) {
				base.DrawObject(e);
				return;
			}
			Size glyphSize = info.GlyphSize;
			if(glyphSize.IsEmpty) return;
			Image glyph = info.Glyph;
			if(glyph != null) {
				e.Cache.DrawImage(glyph, e.Bounds, new Rectangle(Point.Empty, glyphSize), info.ImageAttributes);
				return;
			}
			// Raster image-list entries are drawn with the colorizing attributes only. SVG entries
			// also receive a palette for the element's state.
			if(!ImageCollection.IsSvgImageExists(info.ImageList, info.ImageIndex)) {
				ImageCollection.DrawImageListImage(e.Cache, info.ImageList, info.ImageIndex, e.Bounds, info.ImageAttributes);
				return;
			}
			// The painter created without a provider uses the default look and feel for the
			// palette.
			ISvgPaletteProvider paletteProvider = SvgPaletteHelper.GetSvgPalette(skinProvider ?? UserLookAndFeel.Default, info.State);
			ImageCollection.DrawImageListImage(e.Cache, info.ImageList, info.ImageIndex, e.Bounds, info.ImageAttributes, paletteProvider);
		}
	}
	public static class GlyphElementPainters {
		/// <summary>
		/// Shared instances. Skinned has no skin provider, so its SVG palettes always come from
		/// UserLookAndFeel.Default.
		/// </summary>
		public static readonly GlyphElementPainter Default = new GlyphElementPainter();
		public static readonly SkinnedGlyphElementPainter Skinned = new SkinnedGlyphElementPainter();
		/// <summary>
		/// Returns a new painter on each call: the plain one when skinning is off, and otherwise a
		/// skinned one bound to the given provider.
		/// </summary>
		public static GlyphElementPainter Create(bool allowGlyphSkinning, ISkinProvider skinProvider) {
			if(!allowGlyphSkinning) return new GlyphElementPainter();
			return new SkinnedGlyphElementPainter(skinProvider);
		}
	}
}
