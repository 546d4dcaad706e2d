/*
 * Static helpers that painters use to read scheduler skin data. Elements, properties and colours
 * are fetched through SchedulerSkinManager.GetOrLoadSkinValue with a string key and a selector
 * over the skin, then turned into SkinElementInfo objects or merged into AppearanceDefault values.
 * Several methods sample one pixel of an element's image to estimate its background, then pick a
 * readable text colour by comparing grayscale values. The constructor is private and every member
 * is static.
 */
namespace CYMENEX.XtraScheduler.Drawing {
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using CYMENEX.XtraScheduler;
    using CYMENEX.XtraScheduler.Native;
    using CYMENEX.Skins;
    using CYMENEX.Utils;
    using CYMENEX.Utils.Paint;
    using CYMENEX.Utils.Svg;
    using CYMENEX.LookAndFeel;
    using CYMENEX.Utils.Drawing;
    using CYMENEX.Utils.Text;
    using CYMENEX.Utils.DPI;

	public sealed class SkinPainterHelper {
		SkinPainterHelper() {
		}
		/// <summary>
		/// Maps the vertical borders to an image index: left only gives 1, neither gives 2, right
		/// only gives 3, and both keeps 0.
		/// </summary>
		internal static void UpdateBorderState(SkinElementInfo el, BorderObjectViewInfo borderObject) {
			int state = 0;			
			if (borderObject.HasLeftBorder && !borderObject.HasRightBorder) state = 1;
			else if (!borderObject.HasLeftBorder && !borderObject.HasRightBorder) state = 2;
			else if (!borderObject.HasLeftBorder && borderObject.HasRightBorder) state = 3;
			el.ImageIndex = state;
		}
		/// <summary>
		/// Samples the centre pixel of the frame that ImageIndex selects; the index is taken modulo
		/// the frame count so it stays inside the strip. Example: a horizontal 120-pixel-wide image
		/// with 4 frames and ImageIndex 5 gives index 1 and frame width 30, so x = 30 + 15 = 45 and
		/// y is half the height. Returns Color.Empty when the actual image is not a Bitmap.
		/// </summary>
		internal static Color GetBackgroundColor(SkinElementInfo backgroundElement) {
			Bitmap img = backgroundElement.GetActualImage() as Bitmap;
			if (img == null)
				return Color.Empty;
			int imageCount = backgroundElement.Element.Image.ImageCount;
			int index = backgroundElement.ImageIndex % backgroundElement.Element.Image.ImageCount;
			int x = 0;
			int y = 0;
			if (backgroundElement.Element.Image.Layout == SkinImageLayout.Horizontal) {
				int width = img.Width / imageCount;
				x = index * width + width / 2;
				y = img.Height / 2;
			}
			else {
				int height = img.Height / imageCount;
				x = img.Width / 2;
				y = index * height + height / 2;
			}
			return img.GetPixel(x, y);
		} 
		/// <summary>
		/// Ignores any image index and reads the pixel at half the image part size, the centre of
		/// the top-left part.
		/// </summary>
		internal static Color GetBackgroundColor(CYMENEX.Skins.SkinElement backgroundElement) {
			Bitmap img = backgroundElement.GetActualImage() as Bitmap;
			if (img == null) return Color.Empty;			
			int index = backgroundElement.Image.ImagePartSize.Width / 2;
			int index2 = backgroundElement.Image.ImagePartSize.Height / 2;
			return img.GetPixel(index, index2);
		}
		internal static Color CalculateForeColor(CYMENEX.Skins.SkinElementInfo backgroundElement) {
			Color backgroundColor = GetBackgroundColor(backgroundElement);
			return ContrastColor.GetContrastForeColor(backgroundColor);
		}
		internal static Color CalculateForeColor(CYMENEX.Skins.SkinElement backgroundElement) {
			Color backgroundColor = GetBackgroundColor(backgroundElement);
			return ContrastColor.GetContrastForeColor(backgroundColor);
		}
		/// <summary>
		/// Returns Color.Empty when no background could be sampled or no alternate colour is given,
		/// so callers can tell that no choice was made.
		/// </summary>
		internal static Color CalculateForeColor(CYMENEX.Skins.SkinElement backgroundElement, Color foreColor, Color alternateForeColor, int threshold) {
			Color backColor = GetBackgroundColor(backgroundElement);
			if (backColor.IsEmpty || alternateForeColor.IsEmpty)
				return Color.Empty;
			return CalculateForeColor(backColor, foreColor, alternateForeColor, threshold);
		}
		internal static Color CalculateForeColor(CYMENEX.Skins.SkinElementInfo backgroundElement, Color foreColor, Color alternateForeColor, int threshold) {
			Color backColor = GetBackgroundColor(backgroundElement);
			if (backColor.IsEmpty || alternateForeColor.IsEmpty)
				return Color.Empty;
			return CalculateForeColor(backColor, foreColor, alternateForeColor, threshold);
		}
		/// <summary>
		/// Orders the two candidates by grayscale so darkColor is the darker one, then uses it on
		/// backgrounds brighter than threshold and the lighter one otherwise. Example: fore
		/// grayscale 230, alternate 20, threshold 128, background 200: isInversed is false,
		/// darkColor is the alternate, and since 200 &gt; 128 the alternate is returned.
		/// </summary>
		internal static Color CalculateForeColor(Color backColor, Color foreColor, Color alternateForeColor, int threshold) {
			bool isInversed = ColorHelper.ToGrayscale(ref foreColor) < ColorHelper.ToGrayscale(ref alternateForeColor);
			Color darkColor = isInversed ? foreColor : alternateForeColor;
			Color lightColor = isInversed ? alternateForeColor : foreColor;
			return ColorHelper.ToGrayscale(ref backColor) > threshold ? darkColor : lightColor;
		}
		internal static Color CalculateForeColor(CYMENEX.Skins.SkinElementInfo content, Color foreColor) {
			Color backgroundColor = GetBackgroundColor(content);
			return CalculateForeColor(backgroundColor, foreColor);
		}
		/// <summary>
		/// Gives a new colour only when background and foreground lie on the same side of grayscale
		/// 127; then an empty foreColor becomes White and any other is inverted. Example:
		/// background 200 and fore 220 returns the inverted fore colour, while background 200 and
		/// fore 40 returns Color.Empty.
		/// </summary>
		internal static Color CalculateForeColor(Color backgroundColor, Color foreColor) {
			int backgroundColorGrayscale = ColorHelper.ToGrayscale(ref backgroundColor);
			int foreColorGrayscale = ColorHelper.ToGrayscale(ref foreColor);
			if ((backgroundColorGrayscale >= 127 && foreColorGrayscale >= 127) ||
				(backgroundColorGrayscale < 127 && foreColorGrayscale < 127))
				return (foreColor == Color.Empty ? Color.White : ColorHelper.Invert(ref foreColor));
			return Color.Empty;
		}
		public static SkinElementInfo UpdateObjectInfoArgs(UserLookAndFeel lookAndFeel, string skinElementName) {
			return UpdateObjectInfoArgs(lookAndFeel, skinElementName, Rectangle.Empty);
		}
		/// <summary>
		/// The element can be null when the skin has no element of that name, because
		/// HasSkinElement tests for exactly that case.
		/// </summary>
		public static SkinElementInfo UpdateObjectInfoArgs(UserLookAndFeel lookAndFeel, string skinElementName, Rectangle bounds) {
			SkinElement sourceElement = GetSkinElement(lookAndFeel, skinElementName);
			return new SkinElementInfo(sourceElement, bounds);
		}
		/// <summary>
		/// Adds a colour matrix that XPaint computes from the element's PropBaseColor value and the
		/// requested color.
		/// </summary>
		public static SkinElementInfo UpdateObjectInfoArgs(UserLookAndFeel lookAndFeel, string skinElementName, Rectangle bounds, Color color) {
			SkinElement sourceElement = GetSkinElement(lookAndFeel, skinElementName);
			SkinElementInfo info = new SkinElementInfo(sourceElement, bounds);
			Color baseColor = GetBaseColor(sourceElement);
			info.ColorMatrix = XPaint.GetColorMatrix(baseColor, color);
			return info;
		}
		static Color GetBaseColor(SkinElement sourceElement) {
			return sourceElement.Properties.GetColor(SchedulerSkins.PropBaseColor);
		}
		/// <summary>
		/// Every lookup in this class goes through GetOrLoadSkinValue with a string key and a
		/// selector; here the key is the element name.
		/// </summary>
		public static SkinElement GetSkinElement(UserLookAndFeel lookAndFeel, string skinElementName) {
			return SchedulerSkinManager.GetOrLoadSkinValue(lookAndFeel, skinElementName, skin => skin[skinElementName]);
		}
		public static Color GetSkinForeColor(UserLookAndFeel lookAndFeel, string skinElementName) {
			SkinElement appearance = GetSkinElement(lookAndFeel, skinElementName);
			if( appearance != null && appearance.Color != null ) 
				return appearance.Color.GetForeColor();
			return Color.Empty;
		}
		internal static Color GetSkinColor(UserLookAndFeel lookAndFeel, string skinElementName, Color defaultValue) {
			return SchedulerSkins.GetSkin(lookAndFeel).Colors.GetPrimaryColor(skinElementName, defaultValue);
		}
		/// <summary>
		/// The element's DPI is forced to scaleDPI only inside the using block, and the margins are
		/// read there; a missing element yields null.
		/// </summary>
		public static SkinPaddingEdges GetSkinPaddings(UserLookAndFeel lookAndFeel, string skinElementName, ScaleHelper scaleDPI) {
			SkinElement element = GetSkinElement(lookAndFeel, skinElementName);
			using(SafeForcedSkinElementDpiChange.Create(element, scaleDPI, scaled: false)) {
				return element == null ? null : element.ContentMargins;
			}
		}
		public static AppearanceDefault UpdateAppearance(string elementName, AppearanceDefault info, UserLookAndFeel lookAndFeel) {
			return UpdateAppearance(elementName, CYMENEX.Utils.Drawing.ObjectState.Normal, info, lookAndFeel);
		}
		/// <summary>
		/// Overwrites only what the element defines: back colours and gradient when its back colour
		/// is not empty, a bold font when FontBold is set, the fore colour for the given state when
		/// not empty, and FontSizeDelta when FontSize is not zero. Every other field keeps its
		/// passed value, and a missing element returns info as given.
		/// </summary>
		public static AppearanceDefault UpdateAppearance(string elementName, ObjectState state, AppearanceDefault info, UserLookAndFeel lookAndFeel) {
			 SkinElement elem = SchedulerSkinManager.GetOrLoadSkinValue(lookAndFeel, elementName, skin => skin[elementName]);
			if (elem == null)
				return info;
			if (elem.Color.GetBackColor() != Color.Empty) { 
				info.BackColor = elem.Color.GetBackColor();
				info.BackColor2 = elem.Color.GetBackColor2();
				info.GradientMode = elem.Color.GradientMode;
			}
			if (elem.Color.FontBold)
				info.Font = new Font(info.Font == null ? AppearanceObject.DefaultFont : info.Font, FontStyle.Bold);
			Color foreColor = elem.GetForeColor(state, true);
			if (foreColor != Color.Empty)
				info.ForeColor = foreColor;
			if (elem.Color.FontSize != 0)
				info.FontSizeDelta = (int)elem.Color.FontSize;
			return info;
		}
		/// <summary>
		/// Falls back to elementNameDefault when elementName is absent from the skin; the chosen
		/// element is then looked up again in the two-argument overload.
		/// </summary>
		public static AppearanceDefault UpdateAppearance(string elementName, string elementNameDefault, AppearanceDefault info,UserLookAndFeel lookAndFeel) {
			SkinElement elem = SchedulerSkinManager.GetOrLoadSkinValue(lookAndFeel, elementName, skin => skin[elementName]);
			if (elem == null) {
				return UpdateAppearance(elementNameDefault, info, lookAndFeel);
			}
			return UpdateAppearance(elementName, info, lookAndFeel);
		}
		public static  bool HasSkinElement(string elementName, UserLookAndFeel lookAndFeel) {
			SkinElement elem = SchedulerSkinManager.GetOrLoadSkinValue(lookAndFeel, elementName, skin => skin[elementName]);
			return elem != null;
		}
		public static bool HasSkinProperty(string propertyName, UserLookAndFeel lookAndFeel) {
			return SchedulerSkinManager.HasSkinValue(lookAndFeel, skin => skin.Properties[propertyName] != null);
		}		
		public static AppearanceDefault UpdateAppearanceFontBold(string elementName, AppearanceDefault info, UserLookAndFeel lookAndFeel) {
			SkinElement elem = SchedulerSkinManager.GetOrLoadSkinValue(lookAndFeel, elementName, skin => skin[elementName]);
			if (elem == null)
				return info;
			if (elem.Color.FontBold)
				info.Font = new Font(info.Font == null ? AppearanceObject.DefaultFont : info.Font, FontStyle.Bold);
			return info;
		}
		/// <summary>
		/// Returns a one-pixel separator when the skin's OptHeaderRequireHorzOffset option is true,
		/// and 0 otherwise; the option name doubles as the lookup key.
		/// </summary>
		public static int GetViewAndScrollbarVerticalSeparatorWidth(UserLookAndFeel lookAndFeel) {
			if (SchedulerSkinManager.GetOrLoadSkinValue(lookAndFeel, SchedulerSkins.OptHeaderRequireHorzOffset, skin => skin.Properties.GetBoolean(SchedulerSkins.OptHeaderRequireHorzOffset))) 
				return 1;
			return 0;
		}
		public static int GetViewAndScrollbarHorizontalSeparatorHeight(UserLookAndFeel lookAndFeel) {
			if (SchedulerSkinManager.GetOrLoadSkinValue(lookAndFeel, SchedulerSkins.OptHeaderRequireVertOffset, skin => skin.Properties.GetBoolean(SchedulerSkins.OptHeaderRequireVertOffset))) 
				return 1;
			return 0;
		}
		public static void DrawViewAndDateTimeSeparator(GraphicsCache cache, UserLookAndFeel lookAndFeel, Rectangle bounds) {
			// Appending "_ForeColor" keeps this key apart from the key that GetSkinElement uses
			// for the border element itself.
			Color color = SchedulerSkinManager.GetOrLoadSkinValue<Color>(lookAndFeel, SchedulerSkins.SkinBorder + "_ForeColor", skin => skin[SchedulerSkins.SkinBorder].Color.GetForeColor());
			cache.FillRectangle(color, bounds);
		}
		public static Color GetResourceColorSchemaColor(UserLookAndFeel lookAndFeel, string colorPropertyName) {			
			return SchedulerSkinManager.GetOrLoadSkinValue<Color>(lookAndFeel, colorPropertyName, skin => skin.Colors.GetColor(colorPropertyName));
		}
		public static int GetSkinIntegerProperty(UserLookAndFeel lookAndFeel, string name) {
			return SchedulerSkinManager.GetOrLoadSkinValue(lookAndFeel, name, skin => skin.Properties.GetInteger(name));
		}
		public static Color GetSkinColorProperty(UserLookAndFeel lookAndFeel, string name, Color defaultColor) {
			return SchedulerSkinManager.GetOrLoadSkinValue(lookAndFeel, name, skin => skin.Properties.GetColor(name, defaultColor));
		}
		internal static int GetSkinIntegerProperty(UserLookAndFeel lookAndFeel, string name, int defaultValue) {
			return SchedulerSkinManager.GetOrLoadSkinValue(lookAndFeel, name, skin => skin.Properties.GetInteger(name, defaultValue));
		}
		internal static int GetSkinIntegerProperty(UserLookAndFeel lookAndFeel, string elementName, string propertyName, int defaultValue) {
			// The key joins the element and property names; a missing element falls through the
			// null-conditional chain to defaultValue.
			return SchedulerSkinManager.GetOrLoadSkinValue(lookAndFeel, elementName + propertyName, skin => skin[elementName]?.Properties.GetInteger(propertyName, defaultValue) ?? defaultValue);
		}
		internal static int GetSkinRoundScaledIntegerProperty(UserLookAndFeel lookAndFeel, string name, ScaleHelper scaleDPI) {
			// Scales by the caller's horizontal DPI factor, or by the skin's own DpiScaleFactor
			// when scaleDPI is null.
			return SchedulerSkinManager.GetOrLoadSkinValue(lookAndFeel, name, skin => skin.Properties.GetRoundScaledInteger(name, scaleDPI?.ScaleFactorHorz ?? skin.DpiScaleFactor));
		}
		internal static int GetSkinRoundScaledIntegerProperty(UserLookAndFeel lookAndFeel, string name, int defaultValue, ScaleHelper scaleDPI = null) {
			return SchedulerSkinManager.GetOrLoadSkinValue(lookAndFeel, name, skin => skin.Properties.GetRoundScaledIntegerOrDefault(name, defaultValue, scaleDPI?.ScaleFactorHorz ?? skin.DpiScaleFactor));
		}
		/// <summary>
		/// Reads the padding, or defaultValue, and scales it by the horizontal factor or by the
		/// rounded skin DPI factor. The result is cloned, so each caller gets its own instance
		/// rather than the value GetOrLoadSkinValue returns.
		/// </summary>
		internal static SkinPaddingEdges GetSkinRoundScaledPaddingsProperty(UserLookAndFeel lookAndFeel, string name, SkinPaddingEdges defaultValue, ScaleHelper scaleDPI) {
			return SchedulerSkinManager.GetOrLoadSkinValue(lookAndFeel, name, skin => {
					return new SkinPaddingEdges(ScaleUtils.ScalePadding(skin.Properties.GetPadding(name, defaultValue).ToPadding(), scaleDPI?.ScaleFactorHorz ?? ScaleUtils.Round(skin.DpiScaleFactor)));
				}).Clone() as SkinPaddingEdges;
		}
		public static bool GetSkinBooleanProperty(UserLookAndFeel lookAndFeel, string name) {
			return SchedulerSkinManager.GetOrLoadSkinValue(lookAndFeel, name, skin => skin.Properties.GetBoolean(name));
		}
	}
}
