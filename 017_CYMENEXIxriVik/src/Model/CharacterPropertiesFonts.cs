/*
 * Resolves one font name for a run from four per-script name slots plus a complex-script theme
 * reference. GetFontName(rtl) handles right-to-left text by reading the typeface that CsTheme
 * selects from the document's theme font scheme. If that typeface is empty, it tries the scheme's
 * supplemental "Arab" and then "Hebr" fonts, and finally "Times New Roman". Left-to-right text,
 * and an rtl run whose CsTheme is None, go through the plain slot order instead. The DocumentModel
 * given to the constructor supplies the theme, and it is read only on the themed rtl path.
 */
using System;
using System.Text;

using CYMENEX.Office.Drawing;
using CYMENEX.IxriVik.Compatibility;
namespace CYMENEX.IxriVik.Model {
	#region CharacterPropertiesFonts
	public class CharacterPropertiesFonts {
		readonly DocumentModel documentModel;
		public string Ascii {
			get; set;
		}
		public string HAnsi {
			get; set;
		}
		public string Cs {
			get; set;
		}
		public string EastAsia {
			get; set;
		}
		public ThemeFontType CsTheme {
			get; set;
		}
		public CharacterPropertiesFonts(DocumentModel documentModel) {
			this.documentModel = documentModel;
		}
		public string GetFontName(bool rtl) {
			if(rtl) {
				string themedCsFontName = null;
				// Ascii and HAnsi themes both map to the Latin typeface, Bidi maps to
				// ComplexScript and EastAsia maps to EastAsian. Any enum value not listed here
				// leaves themedCsFontName null, so it drops into the supplemental lookup below.
				switch(CsTheme) {
					case ThemeFontType.MajorAscii:
						themedCsFontName = documentModel.OfficeTheme.FontScheme.MajorFont.Latin.Typeface;
						break;
					case ThemeFontType.MajorHAnsi:
						themedCsFontName = documentModel.OfficeTheme.FontScheme.MajorFont.Latin.Typeface;
						break;
					case ThemeFontType.MajorBidi:
						themedCsFontName = documentModel.OfficeTheme.FontScheme.MajorFont.ComplexScript.Typeface;
						break;
					case ThemeFontType.MajorEastAsia:
						themedCsFontName = documentModel.OfficeTheme.FontScheme.MajorFont.EastAsian.Typeface;
						break;
					case ThemeFontType.MinorAscii:
						themedCsFontName = documentModel.OfficeTheme.FontScheme.MinorFont.Latin.Typeface;
						break;
					case ThemeFontType.MinorHAnsi:
						themedCsFontName = documentModel.OfficeTheme.FontScheme.MinorFont.Latin.Typeface;
						break;
					case ThemeFontType.MinorBidi:
						themedCsFontName = documentModel.OfficeTheme.FontScheme.MinorFont.ComplexScript.Typeface;
						break;
					case ThemeFontType.MinorEastAsia:
						themedCsFontName = documentModel.OfficeTheme.FontScheme.MinorFont.EastAsian.Typeface;
						break;
					case ThemeFontType.None:
						// With no theme, an explicit complex-script name wins; otherwise the
						// general slot order applies, so the result is never empty.
						return !string.IsNullOrEmpty(Cs) ? Cs : GetFontName();
				}
				if(string.IsNullOrEmpty(themedCsFontName)) {
					// Major versus minor is chosen by the enum name's prefix: MajorBidi gives
					// "MajorBidi", which selects MajorFont. Every value not starting with "Major",
					// including unlisted ones, uses MinorFont.
					ThemeFontSchemePart fontScheme = CsTheme.ToString().StartsWith("Major") ? documentModel.OfficeTheme.FontScheme.MajorFont : documentModel.OfficeTheme.FontScheme.MinorFont;
					// TryGetValue leaves the out value null on a miss, which is what triggers the
					// "Hebr" attempt below.
					fontScheme.SupplementalFonts.TryGetValue("Arab", out themedCsFontName);
					if(string.IsNullOrEmpty(themedCsFontName))
						fontScheme.SupplementalFonts.TryGetValue("Hebr", out themedCsFontName);
				}
				return string.IsNullOrEmpty(themedCsFontName) ? "Times New Roman" : themedCsFontName;
			}
			return GetFontName();
		}
		string GetFontName() {
			// Order is Ascii, HAnsi, Cs, EastAsia, then the compatibility default. For example,
			// Ascii "" and HAnsi "Arial" yield "Arial".
			return !string.IsNullOrEmpty(Ascii) ? Ascii : (!string.IsNullOrEmpty(HAnsi) ? HAnsi : (!string.IsNullOrEmpty(Cs) ? Cs : (!string.IsNullOrEmpty(EastAsia) ? EastAsia : RichEditControlCompatibility.DefaultFontName)));
		}
	}
	#endregion
}
