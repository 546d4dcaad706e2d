/*
 * Converts border line styles between the model's XlBorderLineStyle values and the XML Spreadsheet
 * 2003 form, which is a line-style name plus a numeric weight. Export looks a model style up in a
 * lazily built table to get its name and weight. Import looks the name up in a second lazily built
 * table whose entries are functions that choose a model style from the weight. The two tables are
 * not exact inverses: several model styles share a name and differ only by weight, and an unknown
 * name on import yields None.
 */
using System;
using System.Collections.Generic;
using CYMENEX.Export.Xl;
using CYMENEX.SyvoRia.Utils;
namespace CYMENEX.SyvoRia.Import.XmlSpreadsheet2003 {
	/// <summary>
	/// Name and weight written for one border. ShouldExportWeight is false for a weight of zero or
	/// less, which only the Hair entry uses.
	/// </summary>
	public struct ExportBorderLineStyle {
		public ExportBorderLineStyle(string name, int weight) {
			Name = name;
			Weight = weight;
		}
		public string Name { get; }
		public int Weight { get; }
		public bool ShouldExportWeight { get { return Weight > 0; } }
	}
	public static class BorderLineStyleConverter {
		/// <summary>
		/// Weight scale shared by both directions: export writes these values and the import
		/// functions compare against them, so changing one changes both.
		/// </summary>
		const int thin = 1;
		const int medium = 2;
		const int thick = 3;
		static readonly LazyDictionary<XlBorderLineStyle, ExportBorderLineStyle> exportLineStyleTable = new LazyDictionary<XlBorderLineStyle, ExportBorderLineStyle>(CreateExportLineStyleTable);
		static readonly LazyDictionary<string, Func<int, XlBorderLineStyle>> importLineStyleTable = new LazyDictionary<string, Func<int, XlBorderLineStyle>>(CreateImportLineStyleTable);
		/// <summary>
		/// The dictionary indexer throws KeyNotFoundException for a style with no entry; None, for
		/// example, has no entry.
		/// </summary>
		public static ExportBorderLineStyle GetExportLineStyle(XlBorderLineStyle modelLineStyle) {
			return exportLineStyleTable.Value[modelLineStyle];
		}
		/// <summary>
		/// Name matching uses the default case-sensitive string comparer. For example,
		/// ("Continuous", 2) gives Medium, ("Dash", 3) gives MediumDashed, and ("Unknown", 1) gives
		/// None.
		/// </summary>
		public static XlBorderLineStyle GetModelLineStyle(string lineStyle, int weight) {
			if (importLineStyleTable.Value.ContainsKey(lineStyle))
				return importLineStyleTable.Value[lineStyle].Invoke(weight);
			return XlBorderLineStyle.None;
		}
		/// <summary>
		/// Hair and Thin both export as Continuous. Hair gets weight 0 so that import, which maps
		/// any weight other than 1 to 3 to Hair, can tell them apart.
		/// </summary>
		static Dictionary<XlBorderLineStyle, ExportBorderLineStyle> CreateExportLineStyleTable() {
			return new Dictionary<XlBorderLineStyle, ExportBorderLineStyle> {
				{ XlBorderLineStyle.DashDot, new ExportBorderLineStyle("DashDot", thin) },
				{ XlBorderLineStyle.DashDotDot, new ExportBorderLineStyle("DashDotDot", thin) },
				{ XlBorderLineStyle.Dashed, new ExportBorderLineStyle("Dash", thin) },
				{ XlBorderLineStyle.Dotted, new ExportBorderLineStyle("Dot", thin) },
				{ XlBorderLineStyle.Double, new ExportBorderLineStyle("Double", thick) },
				{ XlBorderLineStyle.Medium, new ExportBorderLineStyle("Continuous", medium) },
				{ XlBorderLineStyle.MediumDashDot, new ExportBorderLineStyle("DashDot", medium) },
				{ XlBorderLineStyle.MediumDashDotDot, new ExportBorderLineStyle("DashDotDot", medium) },
				{ XlBorderLineStyle.MediumDashed, new ExportBorderLineStyle("Dash", medium) },
				{ XlBorderLineStyle.SlantDashDot, new ExportBorderLineStyle("SlantDashDot", medium) },
				{ XlBorderLineStyle.Thick, new ExportBorderLineStyle("Continuous", thick) },
				{ XlBorderLineStyle.Thin, new ExportBorderLineStyle("Continuous", thin) },
				{ XlBorderLineStyle.Hair, new ExportBorderLineStyle("Continuous", 0) }
			};
		}
		/// <summary>
		/// Dot, SlantDashDot and Double ignore the weight, so a Dot with weight 2 still imports as
		/// Dotted.
		/// </summary>
		static Dictionary<string, Func<int, XlBorderLineStyle>> CreateImportLineStyleTable() {
			Dictionary<string, Func<int, XlBorderLineStyle>> result = new Dictionary<string, Func<int, XlBorderLineStyle>>();
			result.Add("Continuous", ConvertContinuous);
			result.Add("Dash", ConvertDash);
			result.Add("Dot", weight => XlBorderLineStyle.Dotted);
			result.Add("DashDot", ConvertDashDot);
			result.Add("DashDotDot", ConvertDashDotDot);
			result.Add("SlantDashDot", weight =>  XlBorderLineStyle.SlantDashDot);
			result.Add("Double", weight => XlBorderLineStyle.Double);
			return result;
		}
		/// <summary>
		/// Exact matches on weight. Any other value, such as 0 or 5, falls through to Hair.
		/// </summary>
		static XlBorderLineStyle ConvertContinuous(int weight) {
			if (weight == thick)
				return XlBorderLineStyle.Thick;
			if (weight == medium)
				return XlBorderLineStyle.Medium;
			if (weight == thin)
				return XlBorderLineStyle.Thin;
			return XlBorderLineStyle.Hair;
		}
		/// <summary>
		/// Weights at or below thin, including 0 and negative values, give the thin dashed style.
		/// Any heavier weight, such as 3, gives MediumDashed, since the table has no thicker dashed
		/// entry.
		/// </summary>
		static XlBorderLineStyle ConvertDash(int weight) {
			return weight <= thin ? XlBorderLineStyle.Dashed : XlBorderLineStyle.MediumDashed;
		}
		static XlBorderLineStyle ConvertDashDot(int weight) {
			return weight <= thin ? XlBorderLineStyle.DashDot : XlBorderLineStyle.MediumDashDot;
		}
		static XlBorderLineStyle ConvertDashDotDot(int weight) {
			return weight <= thin ? XlBorderLineStyle.DashDotDot : XlBorderLineStyle.MediumDashDotDot;
		}
	}
}
