/*
 * Leaf element handlers for the XML Spreadsheet 2003 importer. They read the Font, Interior,
 * NumberFormat and Protection elements of a style into one shared ImportCellFormatInfo. Each
 * handler does all its work in ProcessElementOpen: it reads attributes through the importer's
 * helpers and turns format names into model values through lazily built tables. It then registers
 * a font or fill with the style sheet, or sets ids and flags directly on the format info. Font and
 * fill ids are taken as the table count minus one right after registering, which assumes each
 * registration appends exactly one entry. The Apply flags record which parts of the format the
 * element supplied.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using CYMENEX.SyvoRia.Model;
using CYMENEX.SyvoRia.Internal;
using CYMENEX.SyvoRia.Utils;
using System.Drawing;
using Sparklines = CYMENEX.Sparkline.Core.Sparkline;
using SparklineGroup = CYMENEX.Sparkline.Core.SparklineGroup;
using CYMENEX.OXml;
using CYMENEX.Office;
using CYMENEX.Office.Model;
using CYMENEX.SyvoRia.Charts;
using CYMENEX.Export.Xl;
using CYMENEX.DataVisualization.Model;
using CYMENEX.SyvoRia.Services.Implementation;
namespace CYMENEX.SyvoRia.Import.XmlSpreadsheet2003 {
	#region FontDestination
	public class FontDestination : LeafElementDestination<XmlSpreadsheet2003Importer> {
		readonly ImportCellFormatInfo info;
		/// <summary>
		/// Base font for every Font element, so any attribute that is absent keeps Arial, size 10,
		/// or the other RunFontInfo defaults.
		/// </summary>
		internal static RunFontInfo DefaultInfo = CreateDefaultInfo();
		internal static LazyDictionary<XlUnderlineType, string> FontUnderlineTable = new LazyDictionary<XlUnderlineType, string>(CreateFontUnderlineTable);
		internal static LazyDictionary<XlScriptType, string> FontScriptTable = new LazyDictionary<XlScriptType, string>(CreateFontScriptTable);
		/// <summary>
		/// Family codes paired with the format's family names. Keys 0 and 2 both map to "Swiss", so
		/// the key GetFontFamily returns for "Swiss" depends on key enumeration order.
		/// </summary>
		internal static LazyDictionary<int, string> FontFamilyTable = new LazyDictionary<int, string>(CreateFontFamilyTable);
		static RunFontInfo CreateDefaultInfo() {
			RunFontInfo result = new RunFontInfo();
			result.Name = "Arial";
			result.Size = 10;
			return result;
		}
		static Dictionary<XlUnderlineType, string> CreateFontUnderlineTable() {
			return new Dictionary<XlUnderlineType, string> {
				 { XlUnderlineType.Double, "Double" },
				{ XlUnderlineType.DoubleAccounting, "DoubleAccounting" },
				{ XlUnderlineType.None, "None" },
				{ XlUnderlineType.Single, "Single" },
				{ XlUnderlineType.SingleAccounting, "SingleAccounting" },
			};
		}
		static Dictionary<XlScriptType, string> CreateFontScriptTable() {
			return new Dictionary<XlScriptType, string> {
				{ XlScriptType.Baseline, "None" },
				{ XlScriptType.Subscript, "Subscript" },
				{ XlScriptType.Superscript, "Superscript" },
			};
		}
		static Dictionary<int, string> CreateFontFamilyTable() {
			return new Dictionary<int, string> {
				{ 1, "Roman" },
				{ 2, "Swiss" },
				{ 3, "Modern" },
				{ 4, "Script" },
				{ 5, "Decorative" },
				{ 0, "Swiss" }
			};
		}
		public FontDestination(XmlSpreadsheet2003Importer importer, ImportCellFormatInfo info)
			: base(importer) {
			this.info = info;
		}
		public override void ProcessElementOpen(XmlReader reader) {
			RunFontInfo fontInfo = DefaultInfo.Clone();
			string name = Importer.ReadAttribute(reader, "FontName", Importer.SpreadsheetNamespace);
			// An empty or missing FontName keeps the default name.
			if (!String.IsNullOrEmpty(name))
				fontInfo.Name = name;
			fontInfo.Bold = Importer.GetOnOffValue(reader, "Bold", DefaultInfo.Bold, Importer.SpreadsheetNamespace);
			fontInfo.ColorIndex = GetColorIndex(Importer.ReadAttribute(reader, "Color", Importer.SpreadsheetNamespace));
			fontInfo.Italic = Importer.GetOnOffValue(reader, "Italic", DefaultInfo.Italic, Importer.SpreadsheetNamespace);
			fontInfo.Outline = Importer.GetOnOffValue(reader, "Outline", DefaultInfo.Outline, Importer.SpreadsheetNamespace);
			fontInfo.Shadow = Importer.GetOnOffValue(reader, "Shadow", DefaultInfo.Shadow, Importer.SpreadsheetNamespace);
			fontInfo.Size = Importer.GetFloatValue(reader, "Size", (float)DefaultInfo.Size, Importer.SpreadsheetNamespace);
			fontInfo.StrikeThrough = Importer.GetOnOffValue(reader, "StrikeThrough", DefaultInfo.StrikeThrough, Importer.SpreadsheetNamespace);
			// These tables pair enum values with their attribute text; for example, VerticalAlign
			// "None" corresponds to Baseline.
			fontInfo.Underline = Importer.GetWpEnumValue(reader, "Underline", FontUnderlineTable.Value, DefaultInfo.Underline, Importer.SpreadsheetNamespace);
			fontInfo.Script = Importer.GetWpEnumValue(reader, "VerticalAlign", FontScriptTable.Value, DefaultInfo.Script, Importer.SpreadsheetNamespace);
			// CharSet and Family come from the Excel namespace, while the other font attributes
			// come from the spreadsheet namespace.
			fontInfo.Charset = Importer.GetIntegerValue(reader, "CharSet", DefaultInfo.Charset, Importer.ExcelNamespace);
			fontInfo.FontFamily = GetFontFamily(Importer.ReadAttribute(reader, "Family", Importer.ExcelNamespace));
			Importer.StyleSheet.RegisterFont(fontInfo);
			// The new font is the last entry in the table, so its index is the count minus one.
			info.FontId = Importer.StyleSheet.FontInfoTable.Count - 1;
			info.ApplyFont = true;
		}
		/// <summary>
		/// With no color the default index is kept. Otherwise the parsed RGB value is looked up in
		/// the document's color cache, and its index there is stored on the font.
		/// </summary>
		int GetColorIndex(string colorString) {
			if (String.IsNullOrEmpty(colorString))
				return DefaultInfo.ColorIndex;
			ColorModelInfo colorInfo = new ColorModelInfo();
			colorInfo.Rgb = StyleDestination.GetRgbColor(colorString);
			return Importer.DocumentModel.Cache.ColorModelInfoCache.GetItemIndex(colorInfo);
		}
		/// <summary>
		/// Reverse lookup by a linear scan over the table with case-sensitive equality. For
		/// example, "Roman" gives 1, while a null or unknown name gives the default family.
		/// </summary>
		int GetFontFamily(string fontFamily) {
			Dictionary<int, string> table = FontFamilyTable.Value;
			foreach (int value in table.Keys) {
				if (table[value] == fontFamily)
					return value;
			}
			return DefaultInfo.FontFamily;
		}
	}
	#endregion
	#region InteriorDestination
	public class InteriorDestination : LeafElementDestination<XmlSpreadsheet2003Importer> {
		readonly ImportCellFormatInfo info;
		/// <summary>
		/// Model patterns paired with the format's pattern names, for example DarkGray with
		/// "Gray75" and LightGrid with "ThinHorzCross".
		/// </summary>
		internal static LazyDictionary<XlPatternType, string> PatternTypeTable = new LazyDictionary<XlPatternType, string>(CreatePatternTypeTable);
		static Dictionary<XlPatternType, string> CreatePatternTypeTable() {
			return new Dictionary<XlPatternType, string> {
				{ XlPatternType.None, "None" },
				{ XlPatternType.Solid, "Solid" },
				{ XlPatternType.DarkGray, "Gray75" },
				{ XlPatternType.MediumGray, "Gray50" },
				{ XlPatternType.LightGray, "Gray25" },
				{ XlPatternType.Gray125, "Gray125" },
				{ XlPatternType.Gray0625, "Gray0625" },
				{ XlPatternType.DarkHorizontal, "HorzStripe" },
				{ XlPatternType.DarkVertical, "VertStripe" },
				{ XlPatternType.DarkDown, "ReverseDiagStripe" },
				{ XlPatternType.DarkUp, "DiagStripe" },
				{ XlPatternType.DarkGrid, "DiagCross" },
				{ XlPatternType.DarkTrellis, "ThickDiagCross" },
				{ XlPatternType.LightHorizontal, "ThinHorzStripe" },
				{ XlPatternType.LightVertical, "ThinVertStripe" },
				{ XlPatternType.LightDown, "ThinReverseDiagStripe" },
				{ XlPatternType.LightUp, "ThinDiagStripe" },
				{ XlPatternType.LightGrid, "ThinHorzCross" },
				{ XlPatternType.LightTrellis, "ThinDiagCross" } 
			};
		}
		public InteriorDestination(XmlSpreadsheet2003Importer importer, ImportCellFormatInfo formatInfo)
			: base(importer) {
			this.info = formatInfo;
		}
		public override void ProcessElementOpen(XmlReader reader) {
			// Starts from the cache's default fill, so a missing or unmatched Pattern keeps the
			// default pattern type.
			FillInfo fillInfo = Importer.DocumentModel.Cache.FillInfoCache.DefaultItem.Clone();
			ColorModelInfo foreColorInfo = new ColorModelInfo();
			ColorModelInfo backColorInfo = new ColorModelInfo();
			fillInfo.PatternType = Importer.GetWpEnumValue(reader, "Pattern", PatternTypeTable.Value, fillInfo.PatternType, Importer.SpreadsheetNamespace);
			string color = Importer.ReadAttribute(reader, "Color", Importer.SpreadsheetNamespace);
			string patternColor = Importer.ReadAttribute(reader, "PatternColor", Importer.SpreadsheetNamespace);
			// For Solid, Color becomes the fore color and PatternColor the back color; for any
			// other pattern the two swap. For example, Pattern="Solid" Color="#FF0000" gives a red
			// fore color.
			bool isSolidPattern = fillInfo.PatternType == XlPatternType.Solid;
			foreColorInfo.Rgb = StyleDestination.GetRgbColor(isSolidPattern ? color : patternColor);
			backColorInfo.Rgb = StyleDestination.GetRgbColor(isSolidPattern ? patternColor : color);
			this.SuppressSolidFillWithEmptyColor(fillInfo, foreColorInfo, backColorInfo);
			this.CalculateColorIndexes(fillInfo, foreColorInfo, backColorInfo);
			Importer.StyleSheet.RegisterPatternFill(fillInfo);
			info.FillId = Importer.StyleSheet.FillInfoTable.Count - 1;
			info.ApplyFill = true;
		}
		/// <summary>
		/// Acts only when the inner options are OpenXmlDocumentImporterOptions with
		/// SuppressSolidFillWithEmptyColor set. In that case a Solid fill whose two colors are both
		/// empty is changed to None before the fill is registered.
		/// </summary>
		void SuppressSolidFillWithEmptyColor(FillInfo fillInfo, ColorModelInfo foreColorInfo, ColorModelInfo backColorInfo) {
			OpenXmlDocumentImporterOptions innerOptions = this.Importer.InnerOptions as OpenXmlDocumentImporterOptions;
			if (innerOptions != null && innerOptions.SuppressSolidFillWithEmptyColor) {
				if (fillInfo.PatternType == XlPatternType.Solid && foreColorInfo.IsEmpty && backColorInfo.IsEmpty)
					fillInfo.PatternType = XlPatternType.None;
			}
		}
		/// <summary>
		/// Stores each color as its index in the document's color cache, so the fill refers to
		/// colors by index, not by value.
		/// </summary>
		void CalculateColorIndexes(FillInfo fillInfo, ColorModelInfo foreColorInfo, ColorModelInfo backColorInfo) {
			ColorModelInfoCache cache = this.Importer.DocumentModel.Cache.ColorModelInfoCache;
			fillInfo.ForeColorIndex = cache.GetItemIndex(foreColorInfo);
			fillInfo.BackColorIndex = cache.GetItemIndex(backColorInfo);
		}
	}
	#endregion
	#region NumberFormatDestination
	public class NumberFormatDestination : LeafElementDestination<XmlSpreadsheet2003Importer> {
		readonly ImportCellFormatInfo info;
		/// <summary>
		/// Named formats mapped to built-in format ids. "Medium Date" and "Long Date" both map to
		/// 15, and "General" and "General Number" both map to 0.
		/// </summary>
		internal static LazyDictionary<string, int> DefaultNumberFormatStringTable = new LazyDictionary<string, int>(CreateDefaultNumberFormatStringTranslationTable);
		/// <summary>
		/// Named formats with no built-in id. Each is replaced by its format code, and that code is
		/// then registered like any custom format.
		/// </summary>
		internal static LazyDictionary<string, string> CustomNumberFormatStringTable = new LazyDictionary<string, string>(CreateCustomNumberFormatStringTranslationTable);
		static Dictionary<string, int> CreateDefaultNumberFormatStringTranslationTable() {
			return new Dictionary<string, int> {
				{ "General", 0 },
				{ "General Number", 0 },
				{ "Fixed", 2 },
				{ "Standard", 4 },
				{ "Currency", 8 },
				{ "Percent", 10 },
				{ "Scientific", 11 },
				{ "Short Date", 14 },
				{ "Medium Date", 15 },
				{ "Long Date", 15 },
				{ "Medium Time", 18 },
				{ "Long Time", 19 },
				{ "Short Time", 20 },
				{ "General Date", 22 },
			};
		}
		static Dictionary<string, string> CreateCustomNumberFormatStringTranslationTable() {
			return new Dictionary<string, string> {
				{ "Euro Currency", "[$€-2] #,##0.00_);[Red]([$€-2] #,##0.00)" },
				{ "Yes/No", "\"Yes\";\"Yes\";\"No\"" },
				{ "True/False", "\"True\";\"True\";\"False\"" },
				{ "On/Off", "\"On\";\"On\";\"Off\"" },
			};
		}
		public NumberFormatDestination(XmlSpreadsheet2003Importer importer, ImportCellFormatInfo info)
			: base(importer) {
			this.info = info;
		}
		public override void ProcessElementOpen(XmlReader reader) {
			// Set before the empty check, so a NumberFormat element without a Format attribute
			// still marks the number format as applied and leaves NumberFormatId unchanged.
			info.ApplyNumberFormat = true;
			string format = Importer.ReadAttribute(reader, "Format", Importer.SpreadsheetNamespace);
			if (String.IsNullOrEmpty(format))
				return;
			Dictionary<string, int> defaultFormatTable = DefaultNumberFormatStringTable.Value;
			// Built-in names are checked first. Any other text is registered as a format code
			// unless it is a name in the custom table. For example, "Percent" gives 10, while
			// "0.000" is registered unchanged.
			if (defaultFormatTable.ContainsKey(format))
				info.NumberFormatId = defaultFormatTable[format];
			else {
				Dictionary<string, string> customFormatTable = CustomNumberFormatStringTable.Value;
				if (customFormatTable.ContainsKey(format))
					format = customFormatTable[format];
				info.NumberFormatId = Importer.RegisterNumberFormat(format);
			}
		}
	}
	#endregion
	#region ProtectionDestination
	public class ProtectionDestination : LeafElementDestination<XmlSpreadsheet2003Importer> {
		readonly ImportCellFormatInfo info;
		public ProtectionDestination(XmlSpreadsheet2003Importer importer, ImportCellFormatInfo info)
			: base(importer) {
			this.info = info;
		}
		public override void ProcessElementOpen(XmlReader reader) {
			// HideFormula defaults to false and comes from the Excel namespace. Protected defaults
			// to true, so a Protection element without it marks the cell as locked.
			info.IsHidden = Importer.GetOnOffValue(reader, "HideFormula", false, Importer.ExcelNamespace);
			info.IsLocked = Importer.GetOnOffValue(reader, "Protected", true, Importer.SpreadsheetNamespace);
			info.ApplyProtection = true;
		}
	}
	#endregion
}
