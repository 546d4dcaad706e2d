/*
 * Loads PNG and SVG images embedded as resources, converts sizes between logical and scaled units,
 * and paints skin elements, icons, text and check boxes into a GraphicsCache. Scaling uses either
 * the touch-mode factor or an explicit DPI factor, and values are truncated to whole pixels. The
 * icon and check box painters return the content rectangle left over after drawing, so a caller
 * can pass it on to the next painter and finally to DrawText. DrawWithoutTransform and
 * UseCustomDpiProvider each change shared drawing state temporarily and put it back in a finally
 * block.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Reflection;
using System.Windows.Forms;
using CYMENEX.LookAndFeel;
using CYMENEX.Skins;
using CYMENEX.Utils;
using CYMENEX.Utils.Drawing;
using CYMENEX.Utils.Svg;
using CYMENEX.Utils.UI.Localization;
using CYMENEX.XtraEditors;
using Rect = System.Windows.Rect;

namespace CYMENEX.DataAccess.UI.Native {
	public static class ImageHelper {
		/// <summary>
		/// Scales only when touch UI mode is on: multiplies by TouchScaleFactor, or divides when
		/// unscale is true. With a factor of 1.5, 10 becomes 15 and unscaling 15 gives 10. Outside
		/// touch mode the value comes back unchanged.
		/// </summary>
		public static float CalculateScaledSize(float x, bool unscale) {
			if(WindowsFormsSettings.TouchUIMode == TouchUIMode.True) {
				if(unscale)
					return x / WindowsFormsSettings.TouchScaleFactor;
				return x * WindowsFormsSettings.TouchScaleFactor;
			}

			return x;
		}
		public static SizeF CalculateScaledSize(SizeF size, bool unscale) 
			=> new SizeF(
				CalculateScaledSize(size.Width, unscale),
				CalculateScaledSize(size.Height, unscale));
		/// <summary>
		/// Each side is truncated by the int cast. For example, 3 scaled by 1.5 gives 4.5, which
		/// becomes 4.
		/// </summary>
		public static Padding CalculateScaledPadding(Padding padding, bool unscale)
			=> new Padding() {
				Top = (int)CalculateScaledSize(padding.Top, unscale),
				Bottom = (int)CalculateScaledSize(padding.Bottom, unscale),
				Left = (int)CalculateScaledSize(padding.Left, unscale),
				Right = (int)CalculateScaledSize(padding.Right, unscale)
			};
		
		/// <summary>
		/// Gap in pixels that DrawIconCore leaves between the icon and the remaining content area.
		/// </summary>
		public const int ImgOffset = 1;
		/// <summary>
		/// Builds the resource name "CYMENEX.DataAccess.UI.Images.&lt;imageName&gt;.png" and looks
		/// it up in the executing assembly.
		/// </summary>
		public static Image GetImage(string imageName) {
			return ResourceImageHelperCore.CreateBitmapFromResources(
				string.Format("{0}.{1}.{2}", "CYMENEX.DataAccess.UI.Images", imageName, "png"),
				Assembly.GetExecutingAssembly());
		}
		/// <summary>
		/// Same naming pattern, but under the Utils images namespace and in the assembly that
		/// contains UtilsUILocalizer.
		/// </summary>
		public static Image GetUtilsImage(string imageName) {
			return ResourceImageHelperCore.CreateBitmapFromResources(
				string.Format("{0}.{1}.{2}", "CYMENEX.Utils.UI.Images", imageName, "png"),
				typeof(UtilsUILocalizer).Assembly);
		}
		public static SvgImage GetSvgImage(string imageName) {
			return ResourceImageHelperCore.CreateSvgImageFromResources(
				string.Format("{0}.{1}.{2}", "CYMENEX.DataAccess.UI.Images", imageName, "svg"),
				Assembly.GetExecutingAssembly());
		}
		public static SvgImage GetWizardSvgImage(string imageName) {
			// No extension is appended here, so imageName must already contain it.
			return ResourceImageHelperCore.CreateSvgImageFromResources($"CYMENEX.DataAccess.UI.Wizard.Images.{imageName}", Assembly.GetExecutingAssembly());
		}
		/// <summary>
		/// Returns one image per name, in the same order as the names.
		/// </summary>
		public static Image[] GetImages(params string[] imageNames) {
			int cnt = imageNames.Length;
			Image[] images = new Image[cnt];
			for(int i = 0; i < cnt; i++)
				images[i] = GetImage(imageNames[i]);
			return images;
		}
		/// <summary>
		/// Works on a copy and halves the alpha of every pixel with integer division, so 255
		/// becomes 127. RGB values are kept and the original image is not modified.
		/// </summary>
		public static Bitmap CreateBlendBitmap(Image original) {
			Bitmap newBitmap = new Bitmap(original);
			for(int i = 0; i < newBitmap.Width; i++)
				for(int j = 0; j < newBitmap.Height; j++) {
					Color originalColor = newBitmap.GetPixel(i, j);
					originalColor = Color.FromArgb(originalColor.A / 2, originalColor);
					newBitmap.SetPixel(i, j, originalColor);
				}
			return newBitmap;
		}
		/// <summary>
		/// Keeps each pixel's alpha but replaces its RGB with newColor. The result is a
		/// single-colour silhouette of the original shape.
		/// </summary>
		public static Bitmap ColorBitmap(Image original, Color newColor) {
			Bitmap newBitmap = new Bitmap(original);
			for(int i = 0; i < newBitmap.Width; i++)
				for(int j = 0; j < newBitmap.Height; j++) {
					Color orgColor = newBitmap.GetPixel(i, j);
					Color resColor = Color.FromArgb(orgColor.A, newColor);
					newBitmap.SetPixel(i, j, resColor);
				}
			return newBitmap;
		}
		public static Size MeasureText(string text, Font font) {
			// An int.MaxValue constraint means the text is measured without any wrap limit.
			// NoPadding leaves out the extra side padding that TextRenderer adds by default.
			Size sz = new Size(int.MaxValue, int.MaxValue);
			return TextRenderer.MeasureText(text, font, sz, TextFormatFlags.NoPadding);
		}
		/// <summary>
		/// Copies the card caption appearance into appearanceObject as a side effect. The
		/// LayoutView caption element is used, with a fallback to the plain card caption. The top
		/// padding is default + default + default / 2 before scaling, plus contentHeight. For
		/// example, with a default of 4 it is 4+4+2 = 10, then 10 + contentHeight; the other sides
		/// stay 4.
		/// </summary>
		internal static Padding CalculateColumnsContainerPadding(ISkinProvider lookAndFeel, AppearanceObject appearanceObject, int contentHeight, int defaultPadding) {
			var layoutGroupPadding = CommonSkins.GetSkin(lookAndFeel)[CommonSkins.SkinLayoutGroupPadding];
			var captionSkin = GridSkins.GetSkin(lookAndFeel)[GridSkins.SkinLayoutViewCardCaption] ?? GridSkins.GetSkin(lookAndFeel)[GridSkins.SkinCardCaption];
			
			appearanceObject.Assign(captionSkin.GetAppearanceDefault(lookAndFeel));

			var padding = CalculateScaledPadding(new Padding(defaultPadding, defaultPadding + defaultPadding + defaultPadding / 2, defaultPadding, defaultPadding), false);
			padding.Top += contentHeight;
			return padding;
		}

		private static void DrawSkinElement(GraphicsCache cache, SkinElement element, Rectangle bounds) {
			DrawSkinElement(cache, element, bounds, ObjectState.Normal);
        }
		/// <summary>
		/// ImageIndex is set to -1 before painting.
		/// </summary>
		private static void DrawSkinElement(GraphicsCache cache, SkinElement element, Rectangle bounds, ObjectState state) {
			SkinElementInfo info = new SkinElementInfo(element, bounds);
			info.State = state;
			info.ImageIndex = -1;

			ObjectPainter.DrawObject(cache, SkinElementPainter.Default, info);
		}
		public static void DrawSkinElement(ISkinProvider lookAndFeel, string elementName, GraphicsCache cache, Rectangle bounds, ObjectState state) {
			var element = CommonSkins.GetSkin(lookAndFeel)[elementName];
			DrawSkinElement(cache, element, bounds, state);
		}
		/// <summary>
		/// If defaultElementName exists in the skin, it is drawn Hot when selected and Normal
		/// otherwise. Otherwise the alternative or alternative-selected element is chosen and drawn
		/// in the Normal state. The element that was used is returned to the caller.
		/// </summary>
		public static SkinElement FindAndDrawSkinElement(Skin skin, bool selected, GraphicsCache cache, Rectangle bounds, string defaultElementName, string alternativeElementName, string alternativeSelectedElementName) {
			SkinElement selectionElement = skin[defaultElementName];
			if(selectionElement != null) {
				DrawSkinElement(cache, selectionElement, bounds, selected ? ObjectState.Hot : ObjectState.Normal);
            } else {
				selectionElement = selected ? skin[alternativeSelectedElementName] : skin[alternativeElementName];
				DrawSkinElement(cache, selectionElement, bounds);
			}
            return selectionElement;
        }

		public static ImageDrawResult DrawIcon(GraphicsCache cache, Rectangle contentArea, string imageName) {
			return DrawIcon(cache, contentArea, imageName, false);
		}
		public static ImageDrawResult DrawIcon(GraphicsCache cache, Rectangle contentArea, string imageName, bool isRtl) {
			var image = GetImage(imageName);
			return DrawIconCore(image.Size, contentArea, isRtl, (rect) => cache.DrawImage(image, rect));
		}
		public static ImageDrawResult DrawSvgIcon(ISkinProvider lookAndFeel, GraphicsCache cache, Rectangle contentArea, string imageName, bool isRtl) {
			var image = GetSvgImage(imageName);
			var palette = SvgPaletteHelper.GetSvgPalette(lookAndFeel, ObjectState.Normal);
			// The SVG is always laid out at 16x16, whatever its own size is, and is coloured with
			// the skin palette for the Normal state.
			return DrawIconCore(new Size(16, 16), contentArea, isRtl, (rect) => cache.DrawSvgImage(image, rect, palette)); 
		}
		/// <summary>
		/// Places the icon at the right edge of contentArea, or the left edge for RTL, and centres
		/// it vertically. For example, area X=0, W=100, H=20 with a 16x16 icon in LTR gives the
		/// icon at (84,2) and text bounds X=0, W=83. The icon is drawn before the width check, so a
		/// narrow area still gets the icon but the method returns a default result with empty
		/// rectangles.
		/// </summary>
		public static ImageDrawResult DrawIconCore(Size imageSize, Rectangle contentArea, bool isRtl, Action<Rectangle> drawIcon) {
			int imgWidth = imageSize.Width;
			int imgHeight = imageSize.Height;
			int imgXPosition = isRtl? contentArea.X : contentArea.X + contentArea.Width - imgWidth;
			int imgYPosition = contentArea.Y + (contentArea.Height - imgHeight) / 2;
			Rectangle rect = new Rectangle(imgXPosition, imgYPosition, imgWidth, imgHeight);
			drawIcon(rect);
			if(contentArea.Width < imgWidth + ImgOffset)
				return default(ImageDrawResult);
			Rectangle newTextBounds = isRtl? 
				new Rectangle(contentArea.X + imgWidth + ImgOffset, contentArea.Y, contentArea.Width - imgWidth - ImgOffset, contentArea.Height): 
				new Rectangle(contentArea.X, contentArea.Y, contentArea.Width - imgWidth - ImgOffset, contentArea.Height);
			return new ImageDrawResult { NewContentArea = newTextBounds, IconArea = new Rect(imgXPosition, imgYPosition, imgWidth, imgHeight) };
		}
		/// <summary>
		/// The text is drawn in device coordinates: the bounds pass through the mapping from
		/// DrawWithoutTransform, and the string is vertically centred with ellipsis trimming. The
		/// method returns true when the unconstrained measured width is greater than the mapped
		/// bounds width.
		/// </summary>
		public static bool DrawText(GraphicsCache cache, Font font, Brush foreBrush, Rectangle textBounds, bool isRtl, string text) {
			bool textCropped = false;
			DrawWithoutTransform(cache, transformRectangle => {
				using(StringFormat sf = isRtl ? new StringFormat(StringFormatFlags.DirectionRightToLeft | StringFormatFlags.NoClip) : new StringFormat(StringFormatFlags.NoClip)) {
					sf.LineAlignment = StringAlignment.Center;
					sf.Trimming = StringTrimming.EllipsisCharacter;

					textBounds = transformRectangle(textBounds);
					cache.DrawString(text, font, foreBrush, textBounds, sf);
					
					SizeF textSize = cache.CalcTextSize(text, font, 0);
					textCropped = textSize.Width > textBounds.Width;
				}
			});
			return textCropped;
        }
		/// <summary>
		/// For the duration of draw, the skin reports a DPI factor of 1.0. The previous provider is
		/// restored in finally, so an exception inside draw does not leave the skin changed.
		/// </summary>
		public static void UseCustomDpiProvider(Skin skin, Action<Skin> draw) {
			var oldDpiProvider = skin.DpiProvider;
			skin.DpiProvider = CustomDpiProvider.Default;

			try {
				draw(skin);
			}
			finally {
				skin.DpiProvider = oldDpiProvider;
			}
		}

		/// <summary>
		/// Prepends the inverse scale so that the action draws in unscaled units. Afterwards it
		/// prepends the original factor again, which brings the matrix back to its earlier scale.
		/// </summary>
		private static void DoWithUnscaledGraphicsCache(GraphicsCache cache, float dpiScaleFactor, Action action) {
			cache.ScaleTransform(1 / dpiScaleFactor, 1 / dpiScaleFactor, MatrixOrder.Prepend);
			action();
			cache.ScaleTransform(dpiScaleFactor, dpiScaleFactor, MatrixOrder.Prepend);
		}
		/// <summary>
		/// The result is truncated toward zero. For example, 7 × 1.5 = 10.5 becomes 10, and
		/// unscaling 15 by 1.5 gives 10.
		/// </summary>
		public static int ScaleSize(int size, float dpiScaleFactor, bool unscale = false) {
			if(unscale)
				return (int)(size / dpiScaleFactor);
			return (int)(size * dpiScaleFactor);
		}
		private static Size ScaleSize(Size size, float dpiScaleFactor, bool unscale = false) {
			return new Size(ScaleSize(size.Width, dpiScaleFactor, unscale), ScaleSize(size.Height, dpiScaleFactor, unscale));
		}
		public static Rectangle ScaleRectangle(Rectangle rect, float dpiScaleFactor, bool unscale = false) {
			return new Rectangle(
				ScaleSize(rect.X, dpiScaleFactor, unscale),
				ScaleSize(rect.Y, dpiScaleFactor, unscale),
				ScaleSize(rect.Width, dpiScaleFactor, unscale),
				ScaleSize(rect.Height, dpiScaleFactor, unscale));
		}
		/// <summary>
		/// The skin gives the glyph's minimum size at the element's DPI, and unscaling turns it
		/// into logical units for layout. The glyph itself is drawn with scaled position and native
		/// size while the graphics scale is undone. The method returns text bounds narrowed by the
		/// glyph width plus a 4-pixel gap, or Rectangle.Empty when nothing is drawn.
		/// checkZonePosition is reported in logical units.
		/// </summary>
		public static Rectangle DrawCheckBox(ISkinProvider lookAndFeel, GraphicsCache cache, Rectangle textBounds, float dpiScaleFactor, bool isRtl, bool? selected, out Rect checkZonePosition) {
			var result = Rectangle.Empty;
			checkZonePosition = Rect.Empty;
			
			var skin = EditorsSkins.GetSkin(lookAndFeel);
			var defaultSkinElement = GetCheckBoxSkinElement(lookAndFeel);
			using(var dpiChange = SafeForcedSkinElementDpiChange.Create(defaultSkinElement, cache.ScaleDPI, false)) {
				var skinElementInfo = GetCheckBoxElementInfo(defaultSkinElement, selected);
				if(skinElementInfo == null)
					return result;

				var defaultSize = GetCheckBoxSize(skinElementInfo);
				var size = ScaleSize(defaultSize, dpiScaleFactor, true);

				int yPoint = textBounds.Y + (textBounds.Height - size.Height) / 2;
				int xPoint = isRtl ? textBounds.X + textBounds.Width - size.Width : textBounds.X;
				// Nothing is drawn when the text area is not wider than the glyph minus 4 pixels.
				if(textBounds.Width <= size.Width - 4)
					return result;

				skinElementInfo.Bounds = new Rectangle(
					ScaleSize(xPoint, dpiScaleFactor), 
					ScaleSize(yPoint, dpiScaleFactor), 
					defaultSize.Width, 
					defaultSize.Height);

				// The unscale here uses the cache's horizontal DPI factor, not the dpiScaleFactor
				// argument.
				DoWithUnscaledGraphicsCache(cache, cache.ScaleDPI.ScaleFactorHorz, () =>
					ObjectPainter.DrawObject(cache, SkinElementPainter.Default, skinElementInfo));

				textBounds = new Rectangle(
					textBounds.X,
					textBounds.Y,
					textBounds.Width - size.Width - 4,
					textBounds.Height);

				if(!isRtl)
					textBounds.X = textBounds.X + size.Width + 4;

				checkZonePosition = new Rect(xPoint, yPoint, size.Width, size.Height);
				result = textBounds;
				return result;
			}
		}

		public static Size GetCheckBoxSize(ISkinProvider lookAndFeel, bool? selected) {
			return GetCheckBoxSize(GetCheckBoxElementInfo(GetCheckBoxSkinElement(lookAndFeel), selected));
        }
		private static Size GetCheckBoxSize(SkinElementInfo skinElementInfo) {
			return SkinElementPainter.Default.CalcObjectMinBounds(skinElementInfo).Size;
        }
		private static SkinElementInfo GetCheckBoxElementInfo(SkinElement skinElement, bool? selected) {
			// Returns null when the check box element has no image, and DrawCheckBox then draws
			// nothing.
			if(!skinElement.HasImage)
				return null;

			// Chooses the glyph frame: 0 for false, 4 for true, and 8 when selected is null.
			int imageIndex = selected.HasValue 
				? (selected.Value ? 4 : 0) 
				: 8;

			return new SkinElementInfo(skinElement) {
				Bounds = Rectangle.Empty,
				ImageIndex = imageIndex,
				GlyphIndex = imageIndex
			};
		}
		private static SkinElement GetCheckBoxSkinElement(ISkinProvider lookAndFeel) {
			return EditorsSkins.GetSkin(lookAndFeel)[EditorsSkins.SkinCheckBox];
		}

		/// <summary>
		/// Reads M11 (elements[0]) as the scale for both axes and elements[4] and [5] as the
		/// offsets; rotation and shear are ignored. The cache state is saved, smoothing is turned
		/// off and the transform is reset. The action then gets a mapper to device coordinates:
		/// with scale 2 and offset 10, the rectangle (5,5,10,10) maps to LTRB(20,20,40,40). The
		/// state is restored in finally.
		/// </summary>
		public static void DrawWithoutTransform(GraphicsCache cache, Action<Func<Rectangle, Rectangle>> action) {
			var m = cache.GetTransform();
			float[] elements = m.Elements;
			var scale = elements[0];
			var offsetX = elements[4];
			var offsetY = elements[5];

			var prevState = cache.Paint.SaveCacheState(cache, false);
			cache.SmoothingMode = SmoothingMode.None;
			try {
				cache.ResetTransform();
				action((rect) => Rectangle.FromLTRB(
					(int)(rect.X * scale + offsetX),
					(int)(rect.Y * scale + offsetY),
					(int)(rect.Right * scale + offsetX),
					(int)(rect.Bottom * scale + offsetY)));
			} finally {
				cache.Paint.RestoreCacheState(cache, prevState, false);
			}
		}

		/// <summary>
		/// Singleton with a private constructor that reports a fixed scale factor of 1.0 for
		/// UseCustomDpiProvider.
		/// </summary>
		class CustomDpiProvider : IDpiProvider
		{
			CustomDpiProvider() { }
			public float DpiScaleFactor => 1.0f;
			public static CustomDpiProvider Default { get; } = new CustomDpiProvider();
		}
	}
	/// <summary>
	/// Result of DrawIconCore. The default value, with both areas empty, means there was no room
	/// left beside the icon.
	/// </summary>
	public struct ImageDrawResult {
		public Rectangle NewContentArea { get; set; }
		public Rect IconArea { get; set; }
    }
}
