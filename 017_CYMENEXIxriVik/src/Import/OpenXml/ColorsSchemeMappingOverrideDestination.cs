/*
 * Reads an element that overrides the theme's color-scheme mapping and writes the result into the
 * document model's translation table from scheme color values to theme color indexes. A static
 * table, built lazily, pairs each ThemeColorIndex with the WordprocessingML string used for it.
 * ProcessElementOpen passes that table to the importer for each of twelve attributes, so each
 * attribute's string can be turned into an index. Every entry is updated in place while the
 * translation table is locked.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using CYMENEX.Office.Import.OpenXml;
using CYMENEX.Office.Model;
using CYMENEX.IxriVik.API.Native;
using CYMENEX.Office.API.Native.Implementation;
using CYMENEX.Office;
using CYMENEX.IxriVik.Export.OpenXml;
using CYMENEX.Office.Utils;
using CYMENEX.IxriVik.Localization;

namespace CYMENEX.IxriVik.Import.OpenXml {
	#region ColorsSchemeMappingOverrideDestination
	public class ColorsSchemeMappingOverrideDestination : LeafElementDestination {
		/// <summary>
		/// Lazy with this constructor builds the table on first use, and only once even when
		/// several threads ask at the same time. The field is internal, so other code in the
		/// assembly can read the same pairs.
		/// </summary>
		internal static Lazy<Dictionary<ThemeColorIndex, WordProcessingMLValue>> themeColorIndexTable = new Lazy<Dictionary<ThemeColorIndex, WordProcessingMLValue>>(CreateThemeColorIndexTable);
		static Dictionary<ThemeColorIndex, WordProcessingMLValue> CreateThemeColorIndexTable() {
			// Each of the twelve keys is added once, and Add throws on a repeated key, so a new
			// entry must not reuse an existing ThemeColorIndex. For example, Dark1 pairs with
			// "dk1" and FollowedHyperlink pairs with "folHlink".
			Dictionary<ThemeColorIndex, WordProcessingMLValue> result = new Dictionary<ThemeColorIndex, WordProcessingMLValue>();
			result.Add(ThemeColorIndex.Accent1, new WordProcessingMLValue("accent1"));
			result.Add(ThemeColorIndex.Accent2, new WordProcessingMLValue("accent2"));
			result.Add(ThemeColorIndex.Accent3, new WordProcessingMLValue("accent3"));
			result.Add(ThemeColorIndex.Accent4, new WordProcessingMLValue("accent4"));
			result.Add(ThemeColorIndex.Accent5, new WordProcessingMLValue("accent5"));
			result.Add(ThemeColorIndex.Accent6, new WordProcessingMLValue("accent6"));
			result.Add(ThemeColorIndex.FollowedHyperlink, new WordProcessingMLValue("folHlink"));
			result.Add(ThemeColorIndex.Hyperlink, new WordProcessingMLValue("hlink"));
			result.Add(ThemeColorIndex.Dark1, new WordProcessingMLValue("dk1"));
			result.Add(ThemeColorIndex.Dark2, new WordProcessingMLValue("dk2"));
			result.Add(ThemeColorIndex.Light1, new WordProcessingMLValue("lt1"));
			result.Add(ThemeColorIndex.Light2, new WordProcessingMLValue("lt2"));
			return result;
		}
		public ColorsSchemeMappingOverrideDestination(WordProcessingMLBaseImporter importer)
			: base(importer) {
		}
		/// <summary>
		/// Each assignment reads one attribute (bg1, bg2, tx1, tx2, accent1 to accent6, hlink,
		/// folHlink) and passes the entry's current value as the default argument. For example, the
		/// table pairs "lt1" with Light1, so bg1="lt1" is meant to map Background1 to
		/// ThemeColorIndex.Light1.
		/// </summary>
		public override void ProcessElementOpen(XmlReader reader) {
			// This dictionary belongs to the theme in the document model, not to this destination.
			// Changes made here therefore outlive the element and affect every later lookup
			// through the theme.
			Dictionary<SchemeColorValues, ThemeColorIndex> translationTable = Importer.DocumentModel.OfficeTheme.Colors.SchemeColorValuesToThemeColorIndexTranslationTable;
			// Locking on the dictionary keeps these twelve read-and-write steps together against
			// other code that locks the same object. Code that uses the dictionary without locking
			// is not held off.
			lock (translationTable) {
				translationTable[SchemeColorValues.Background1] = Importer.GetEnumValue<ThemeColorIndex>(reader, "bg1", themeColorIndexTable.Value, translationTable[SchemeColorValues.Background1]);
				translationTable[SchemeColorValues.Background2] = Importer.GetEnumValue<ThemeColorIndex>(reader, "bg2", themeColorIndexTable.Value, translationTable[SchemeColorValues.Background2]);
				translationTable[SchemeColorValues.Text1] = Importer.GetEnumValue<ThemeColorIndex>(reader, "tx1", themeColorIndexTable.Value, translationTable[SchemeColorValues.Text1]);
				translationTable[SchemeColorValues.Text2] = Importer.GetEnumValue<ThemeColorIndex>(reader, "tx2", themeColorIndexTable.Value, translationTable[SchemeColorValues.Text2]);
				translationTable[SchemeColorValues.Accent1] = Importer.GetEnumValue<ThemeColorIndex>(reader, "accent1", themeColorIndexTable.Value, translationTable[SchemeColorValues.Accent1]);
				translationTable[SchemeColorValues.Accent2] = Importer.GetEnumValue<ThemeColorIndex>(reader, "accent2", themeColorIndexTable.Value, translationTable[SchemeColorValues.Accent2]);
				translationTable[SchemeColorValues.Accent3] = Importer.GetEnumValue<ThemeColorIndex>(reader, "accent3", themeColorIndexTable.Value, translationTable[SchemeColorValues.Accent3]);
				translationTable[SchemeColorValues.Accent4] = Importer.GetEnumValue<ThemeColorIndex>(reader, "accent4", themeColorIndexTable.Value, translationTable[SchemeColorValues.Accent4]);
				translationTable[SchemeColorValues.Accent5] = Importer.GetEnumValue<ThemeColorIndex>(reader, "accent5", themeColorIndexTable.Value, translationTable[SchemeColorValues.Accent5]);
				translationTable[SchemeColorValues.Accent6] = Importer.GetEnumValue<ThemeColorIndex>(reader, "accent6", themeColorIndexTable.Value, translationTable[SchemeColorValues.Accent6]);
				translationTable[SchemeColorValues.Hyperlink] = Importer.GetEnumValue<ThemeColorIndex>(reader, "hlink", themeColorIndexTable.Value, translationTable[SchemeColorValues.Hyperlink]);
				translationTable[SchemeColorValues.FollowingHyperlink] = Importer.GetEnumValue<ThemeColorIndex>(reader, "folHlink", themeColorIndexTable.Value, translationTable[SchemeColorValues.FollowingHyperlink]);
			}
		}
	}
	#endregion
}
