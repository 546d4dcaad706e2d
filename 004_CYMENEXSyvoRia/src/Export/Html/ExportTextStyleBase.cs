/*
 * Formats font sizes in the GUnit output unit, first converting from the document's layout units
 * to points when they are not already pixels. It also turns colors into HTML strings through a
 * per-instance cache, so each color is converted only once.
 */
#region Using Directives
using System.Collections.Generic;

using CYMENEX.SyvoRia.Model;
using CYMENEX.SyvoRia.Printing;

using DrawingColor = System.Drawing.Color;

using CYMENEX.Office;
using CYMENEX.Office.Utils;
using CYMENEX.Office.Model;
using CYMENEX.SyvoRia.Model.Internal;
using CYMENEX.XtraPrinting.Export.Web;
using CYMENEX.SyvoRia.Layout;
using CYMENEX.Drawing;
using CYMENEX.XtraPrinting.Export.Pdf;
#endregion

namespace CYMENEX.SyvoRia.Export.Html {
	public class ExportTextStyleBase {
		/// <summary>
		/// Maps a color's Name to its HTML string. ConvertColorToHtml fills it on first use, and it
		/// is never cleared in this class.
		/// </summary>
		readonly Dictionary<string, string> cacheColors;
		protected ExportTextStyleBase() {
			this.GUnit = DXGraphicsUnit.Point;
			this.cacheColors = new Dictionary<string, string>();
		}
		public DXGraphicsUnit GUnit { get; set; }
		public string GetFontSizeToString(float size, DocumentModel documentModel, bool isFontUnitPixels) {
			// Checks run in order. Pixel font units win outright. Otherwise a Pixel layout passes
			// the size through unchanged, and any other layout unit is converted to points first.
			return isFontUnitPixels ? HtmlConvert.FontSizeToStringInPixels(size, GUnit) : documentModel.LayoutUnit == DocumentLayoutUnit.Pixel ? HtmlConvert.FontSizeToString(size, GUnit) : HtmlConvert.FontSizeToString(documentModel.LayoutUnitConverter.LayoutUnitsToPointsF(size), GUnit);
		}
		protected string ConvertColorToHtml(DrawingColor color) {
			string key = color.Name;
			// Colors that share a Name share one cached string.
			if (cacheColors.ContainsKey(key))
				return cacheColors[key];
			string result = HtmlConvert.ToHtml(color);
			cacheColors.Add(key, result);
			return result;
		}
	}
}
