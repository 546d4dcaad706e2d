/*
 * Turns a user-facing font name into either a theme font reference or a plain font name, recording
 * which script slots it should cover. FromFontName is the only way to build one. Names matching a
 * fixed "+"-prefixed table become theme references, resolved to a typeface with the document
 * fallback font as backup. Any other name is kept as is and checked against the document's font
 * cache for CJK and complex-script coverage.
 */
namespace CYMENEX.IxriVik.Model {
	using System;
	using System.Collections.Generic;

	#region SmartFontName
	public class SmartFontName {
		static Dictionary<string, ThemeFontType> CreateNameToThemeFontTable() {
			Dictionary<string, ThemeFontType> result = new Dictionary<string, ThemeFontType>();
			result.Add("+Body", ThemeFontType.MinorHAnsi);
			result.Add("+Headings", ThemeFontType.MajorHAnsi);
			result.Add("+Body CS", ThemeFontType.MinorBidi);
			result.Add("+Headings CS", ThemeFontType.MajorBidi);
			result.Add("+Body Asian", ThemeFontType.MinorEastAsia);
			result.Add("+Headings Asian", ThemeFontType.MajorEastAsia);
			return result;
		}
		/// <summary>
		/// Lazy builds the table once on first use; lookups use the default case-sensitive string
		/// comparer.
		/// </summary>
		static readonly Lazy<Dictionary<string, ThemeFontType>> nameToThemeFont = new Lazy<Dictionary<string, ThemeFontType>>(CreateNameToThemeFontTable);
		SmartFontName() {
		}
		public string FontName { get; private set; }
		public string ActualFontName { get; private set; }
		public ThemeFontType ThemeFont { get; private set; }
		public bool IsCjk { get; private set; }
		public bool IsComplexScript { get; private set; }
		public bool IsThemeFont { get { return ThemeFont != ThemeFontType.None; } }
		public static SmartFontName FromFontName(DocumentModel documentModel, string fontName) {
			SmartFontName result = new SmartFontName();
			result.FontName = fontName;
			result.ThemeFont = TryParseThemeFont(fontName);
			// IsCjk and IsComplexScript stay false for theme names, since SetThemeFontSmart widens
			// its mask from the theme type instead.
			if(!result.IsThemeFont) {
				result.ActualFontName = fontName;
				result.IsCjk = documentModel.FontCache.IsCjkFont(fontName, false);
				result.IsComplexScript = documentModel.FontCache.IsComplexScriptFont(fontName, false);
			}
			else {
				result.ActualFontName = documentModel.GetThemeFontNameAllowEmpty(result.ThemeFont, null);
				// An empty theme lookup, for example a scheme without that typeface, falls back to
				// the document's fallback font.
				if (string.IsNullOrEmpty(result.ActualFontName)) result.ActualFontName = documentModel.FallbackCharacterProperties.FontName;
			}
			return result;
		}
		static ThemeFontType TryParseThemeFont(string fontName) {
			if (string.IsNullOrEmpty(fontName))
				return ThemeFontType.None;
			// A quick reject: "Arial" returns None without touching the table, while "+Foo"
			// returns None only after a failed lookup.
			if (fontName[0] != '+')
				return ThemeFontType.None;
			ThemeFontType result;
			if (nameToThemeFont.Value.TryGetValue(fontName, out result))
				return result;
			return ThemeFontType.None;
		}
	}
	#endregion
}
