/*
 * Gives each of the four font slots (ASCII, high ANSI, complex script, East Asian) a strategy
 * object, so font lookup and assignment can be written once and applied to whichever slot a caller
 * picks. The abstract base exposes one shared instance per slot. Each subclass maps the generic
 * get and set calls onto its own slot's name, theme reference, use flags and language, and
 * supplies that slot's fallback name. GetActualFontName resolves a slot's effective font in a
 * fixed priority: the theme font when its use flag is set and a theme is assigned, then the
 * explicit name when its use flag is set and it is non-empty, then a fallback.
 */
namespace CYMENEX.IxriVik.Model {
	using System.Text;
	using System.Globalization;

	#region FontSlotAccessor
	public abstract class FontSlotAccessor {
		/// <summary>
		/// The subclasses hold no fields, so these four instances can be shared by every caller.
		/// </summary>
		public static readonly FontSlotAccessor Ascii = new FontSlotAsciiAccessor();
		public static readonly FontSlotAccessor HighAnsi = new FontSlotHighAnsiAccessor();
		public static readonly FontSlotAccessor ComplexScript = new FontSlotComplexScriptAccessor();
		public static readonly FontSlotAccessor EastAsia = new FontSlotEastAsiaAccessor();
		#region Abstract
		/// <summary>
		/// The CharacterProperties overloads of the use flags are not called by the resolution
		/// methods here, which read the flags from CharacterFormattingOptions instead.
		/// </summary>
		public abstract bool GetUseFontName(CharacterProperties properties);
		public abstract bool GetUseThemeFont(CharacterProperties properties);
		public abstract bool GetUseFontName(CharacterFormattingOptions options);
		public abstract bool GetUseThemeFont(CharacterFormattingOptions options);
		public abstract string GetFontName(ICharacterProperties properties);
		public abstract ThemeFontType GetThemeFont(ICharacterProperties properties);
		public abstract void SetFontName(ICharacterProperties properties, string fontName);
		public abstract void SetThemeFont(ICharacterProperties properties, ThemeFontType themeFont);
		public abstract string GetFallbackFontName(DocumentModel documentModel);
		/// <summary>
		/// Only consulted in the theme branch, and only when the options' UseLangInfo is set, to
		/// pick a culture-specific theme typeface.
		/// </summary>
		public abstract CultureInfo GetLanguage(ICharacterProperties properties);
		#endregion
		public bool GetUseLanguage(CharacterFormattingOptions options) {
			return options.UseLangInfo;
		}
		/// <summary>
		/// Passing string.Empty as the fallback makes an unused or empty explicit name come back as
		/// "" rather than the slot fallback. The theme branch, however, still returns
		/// GetFallbackFontName when the theme lookup is empty, so the result is not always "" in
		/// that case.
		/// </summary>
		public string GetFontNameIfUsed(CharacterProperties properties) {
			return GetActualFontName(properties.Info.Info, properties.Info.Options, properties.DocumentModel, string.Empty);
		}
		public string GetActualFontName(CharacterProperties properties) {
			return GetActualFontName(properties.Info.Info, properties.Info.Options, properties.DocumentModel);
		}
		/// <summary>
		/// Uses the slot's own fallback, so this overload returns a non-empty name whenever that
		/// fallback is non-empty.
		/// </summary>
		public string GetActualFontName(CharacterFormattingInfo info, CharacterFormattingOptions options, DocumentModel documentModel) {
			return GetActualFontName(info, options, documentModel, GetFallbackFontName(documentModel));
		}
		string GetActualFontName(CharacterFormattingInfo info, CharacterFormattingOptions options, DocumentModel documentModel, string fallbackFontName) {
			// The theme branch needs both the use flag and a theme other than None; either alone
			// falls through to the explicit-name branch.
			if(GetUseThemeFont(options) && (ThemeFontType.None != GetThemeFont(info))) {
				// A null culture means the theme lookup is done without language information.
				CultureInfo culture = GetUseLanguage(options) ? GetLanguage(info) : null;
				string fontName = documentModel.GetThemeFontNameAllowEmpty(GetThemeFont(info), culture);
				// An empty theme result goes to the slot fallback regardless of the
				// fallbackFontName argument.
				if (string.IsNullOrEmpty(fontName))
					return GetFallbackFontName(documentModel);
				else
					return fontName;
			}
			else
				if (GetUseFontName(options) && !string.IsNullOrEmpty(GetFontName(info)))
					return GetFontName(info);
				else
					return fallbackFontName;
		}
	}
	#endregion
	#region FontSlotAsciiAccessor
	/// <summary>
	/// The ASCII slot reads Latin language info and falls back to the document's fallback character
	/// font.
	/// </summary>
	public class FontSlotAsciiAccessor : FontSlotAccessor {
		public override bool GetUseFontName(CharacterProperties properties) {
			return properties.UseFontNameAscii;
		}
		public override bool GetUseThemeFont(CharacterProperties properties) {
			return properties.UseThemeFontAscii;
		}
		public override bool GetUseFontName(CharacterFormattingOptions options) {
			return options.UseFontNameAscii;
		}
		public override bool GetUseThemeFont(CharacterFormattingOptions options) {
			return options.UseThemeFontAscii;
		}
		public override string GetFontName(ICharacterProperties properties) {
			return properties.FontNameAscii;
		}
		public override ThemeFontType GetThemeFont(ICharacterProperties properties) {
			return properties.ThemeFontAscii;
		}
		public override CultureInfo GetLanguage(ICharacterProperties properties) {
			return properties.LangInfo.Latin;
		}
		public override void SetFontName(ICharacterProperties properties, string fontName) {
			properties.FontNameAscii = fontName;
		}
		public override void SetThemeFont(ICharacterProperties properties, ThemeFontType themeFont) {
			properties.ThemeFontAscii = themeFont;
		}
		public override string GetFallbackFontName(DocumentModel documentModel) {
			return documentModel.FallbackCharacterProperties.FontName;
		}
	}
	#endregion
	#region FontSlotHighAnsiAccessor
	/// <summary>
	/// Identical to the ASCII accessor except for the slot members it touches; it also uses the
	/// Latin language and the document fallback font.
	/// </summary>
	public class FontSlotHighAnsiAccessor : FontSlotAccessor {
		public override bool GetUseFontName(CharacterProperties properties) {
			return properties.UseFontNameHighAnsi;
		}
		public override bool GetUseThemeFont(CharacterProperties properties) {
			return properties.UseThemeFontHighAnsi;
		}
		public override bool GetUseFontName(CharacterFormattingOptions options) {
			return options.UseFontNameHighAnsi;
		}
		public override bool GetUseThemeFont(CharacterFormattingOptions options) {
			return options.UseThemeFontHighAnsi;
		}
		public override string GetFontName(ICharacterProperties properties) {
			return properties.FontNameHighAnsi;
		}
		public override ThemeFontType GetThemeFont(ICharacterProperties properties) {
			return properties.ThemeFontHighAnsi;
		}
		public override CultureInfo GetLanguage(ICharacterProperties properties) {
			return properties.LangInfo.Latin;
		}
		public override void SetFontName(ICharacterProperties properties, string fontName) {
			properties.FontNameHighAnsi = fontName;
		}
		public override void SetThemeFont(ICharacterProperties properties, ThemeFontType themeFont) {
			properties.ThemeFontHighAnsi = themeFont;
		}
		public override string GetFallbackFontName(DocumentModel documentModel) {
			return documentModel.FallbackCharacterProperties.FontName;
		}
	}
	#endregion
	#region FontSlotComplexScriptAccessor
	/// <summary>
	/// The complex-script slot reads Bidi language info and ignores the document for its fallback.
	/// </summary>
	public class FontSlotComplexScriptAccessor : FontSlotAccessor {
		public override bool GetUseFontName(CharacterProperties properties) {
			return properties.UseFontNameComplexScript;
		}
		public override bool GetUseThemeFont(CharacterProperties properties) {
			return properties.UseThemeFontComplexScript;
		}
		public override bool GetUseFontName(CharacterFormattingOptions options) {
			return options.UseFontNameComplexScript;
		}
		public override bool GetUseThemeFont(CharacterFormattingOptions options) {
			return options.UseThemeFontComplexScript;
		}
		public override string GetFontName(ICharacterProperties properties) {
			return properties.FontNameComplexScript;
		}
		public override ThemeFontType GetThemeFont(ICharacterProperties properties) {
			return properties.ThemeFontComplexScript;
		}
		public override CultureInfo GetLanguage(ICharacterProperties properties) {
			return properties.LangInfo.Bidi;
		}
		public override void SetFontName(ICharacterProperties properties, string fontName) {
			properties.FontNameComplexScript = fontName;
		}
		public override void SetThemeFont(ICharacterProperties properties, ThemeFontType themeFont) {
			properties.ThemeFontComplexScript = themeFont;
		}
		public override string GetFallbackFontName(DocumentModel documentModel) {
			// A fixed fallback, matching the last resort in CharacterPropertiesFonts.GetFontName
			// for rtl text.
			return "Times New Roman"; 
		}   
	}
	#endregion
	#region FontSlotEastAsiaAccessor
	/// <summary>
	/// The East Asian slot reads EastAsia language info and shares the fixed "Times New Roman"
	/// fallback.
	/// </summary>
	public class FontSlotEastAsiaAccessor : FontSlotAccessor {
		public override bool GetUseFontName(CharacterProperties properties) {
			return properties.UseFontNameEastAsia;
		}
		public override bool GetUseThemeFont(CharacterProperties properties) {
			return properties.UseThemeFontEastAsia;
		}
		public override bool GetUseFontName(CharacterFormattingOptions options) {
			return options.UseFontNameEastAsia;
		}
		public override bool GetUseThemeFont(CharacterFormattingOptions options) {
			return options.UseThemeFontEastAsia;
		}
		public override string GetFontName(ICharacterProperties properties) {
			return properties.FontNameEastAsia;
		}
		public override ThemeFontType GetThemeFont(ICharacterProperties properties) {
			return properties.ThemeFontEastAsia;
		}
		public override CultureInfo GetLanguage(ICharacterProperties properties) {
			return properties.LangInfo.EastAsia;
		}
		public override void SetFontName(ICharacterProperties properties, string fontName) {
			properties.FontNameEastAsia = fontName;
		}
		public override void SetThemeFont(ICharacterProperties properties, ThemeFontType themeFont) {
			properties.ThemeFontEastAsia = themeFont;
		}
		public override string GetFallbackFontName(DocumentModel documentModel) {
			return "Times New Roman";
		}
	}
	#endregion
}
