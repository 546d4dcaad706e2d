/*
 * Turns WordprocessingML color attributes into ColorModelInfo values. When a theme color attribute
 * is present it takes priority: the theme value is recorded and mapped to a theme index through
 * the document's office theme, and any shade or tint attribute becomes a tint. Otherwise the named
 * attribute is read as "auto", as a predefined color name, or as an ST color value.
 */
#region Using Directives
using System.Drawing;
using System.Xml;

using DXColor = CYMENEX.Utils.DXColor;
using CYMENEX.Office;
using CYMENEX.Office.Model;
using CYMENEX.IxriVik.Export.OpenXml;
using CYMENEX.IxriVik.Internal;
#endregion

namespace CYMENEX.IxriVik.Import.OpenXml {
	#region OpenXmlColorImportHelper
	public class OpenXmlColorImportHelper {
		public static ColorModelInfo CreateColorModelInfo(WordProcessingMLBaseImporter importer, XmlReader reader, string attribute) {
			return CreateColorModelInfo(importer, reader, attribute, false);
		}
		public static ColorModelInfo CreateColorModelInfo(WordProcessingMLBaseImporter importer, XmlReader reader, string attribute, bool allowNoColor) {
			// -1 is the sentinel for a themeColor attribute that is missing or not found in the
			// table.
			ThemeColorValues themeValue = importer.GetWpEnumValue(reader, "themeColor", WordProcessingMLBaseExporter.themeColorValueTable.Value, (ThemeColorValues)(-1));
			if (themeValue != (ThemeColorValues)(-1)) {
				ColorModelInfo result = ColorModelInfo.Create(DXColor.Empty);
				result.ThemeValue = themeValue;
				ThemeColorIndex theme = CalculateThemeColorIndex(importer, themeValue);
				// When the theme value maps to None, the result keeps only ThemeValue and an empty
				// color, and shade and tint are not read.
				if (theme != ThemeColorIndex.None) {
					result.Theme = theme;
					string value = importer.ReadAttribute(reader, "themeShade");
					if (!string.IsNullOrEmpty(value))
						result.Tint = ModifyShadeToTint(importer, value);
					// themeTint is read after themeShade, so when both are present the tint value
					// wins.
					value = importer.ReadAttribute(reader, "themeTint");
					if (!string.IsNullOrEmpty(value))
						result.Tint = TintAndShadeCalculator.CalculateTint(importer.ConvertToInt(value));
					return result;
				}
				else
					return result;
			}
			else {
				Color value;
				if (TryConvertAttributeToColor(importer, reader, attribute, out value))
					return ColorModelInfo.Create(value);
				else
					return allowNoColor ? null : ColorModelInfo.Create(DXColor.Empty);
			}
		}
		public static double ModifyShadeToTint(WordProcessingMLBaseImporter importer, string value) {
			return TintAndShadeCalculator.ModifyShadeToTint(importer.ConvertToInt(value));
		}
		public static bool TryConvertAttributeToColor(WordProcessingMLBaseImporter importer, XmlReader reader, string attribute, out Color result) {
			result = DXColor.Empty;
			string value = importer.ReadAttribute(reader, attribute);
			// "auto" counts as success with DXColor.Empty, so callers get an empty-colored info
			// rather than null even when allowNoColor is set.
			if (value == "auto") {
				return true;
			}
			else {
				// The predefined color table is tried first. If it yields Empty, the value is
				// parsed as an ST color, and Empty from both means failure.
				result = importer.GetWpEnumValueCore<System.Drawing.Color>(value, WordProcessingMLBaseExporter.predefinedBackgroundColors.Value, DXColor.Empty);
				if (result == DXColor.Empty) {
					result = importer.GetWpSTColorValue(reader, attribute, DXColor.Empty);
					return result != DXColor.Empty;
				}
				else
					return true;
			}
		}
		public static ColorModelInfo CreateFillInfo(WordProcessingMLBaseImporter importer, XmlReader reader) {
			// Unlike CreateColorModelInfo, the fill color is always read, the theme fill only
			// overlays it, shade and tint apply even without a theme, and null is never returned.
			ColorModelInfo result = ColorModelInfo.Create(importer.GetWpSTColorValue(reader, "fill", DXColor.Empty));
			ThemeColorValues themeValue = importer.GetWpEnumValue(reader, "themeFill", WordProcessingMLBaseExporter.themeColorValueTable.Value, (ThemeColorValues)(-1));
			if (themeValue != (ThemeColorValues)(-1)) {
				result.ThemeValue = themeValue;
				ThemeColorIndex theme = CalculateThemeColorIndex(importer, themeValue);
				if (theme != ThemeColorIndex.None)
					result.Theme = theme;
			}
			string value = importer.ReadAttribute(reader, "themeFillShade");
			if (!string.IsNullOrEmpty(value))
				result.Tint = ModifyShadeToTint(importer, value);
			value = importer.ReadAttribute(reader, "themeFillTint");
			if (!string.IsNullOrEmpty(value))
				result.Tint = TintAndShadeCalculator.CalculateTint(importer.ConvertToInt(value));
			return result;
		}
		/// <summary>
		/// Maps through the document's office theme translation table, so
		/// importer.DocumentModel.OfficeTheme must be set before colors are read.
		/// </summary>
		internal static ThemeColorIndex CalculateThemeColorIndex(WordProcessingMLBaseImporter importer, ThemeColorValues value) {
			return ThemeColorIndexCalculator.CalculateThemeColorIndex(value, importer.DocumentModel.OfficeTheme.Colors.SchemeColorValuesToThemeColorIndexTranslationTable);
		}
	}
	#endregion
}
