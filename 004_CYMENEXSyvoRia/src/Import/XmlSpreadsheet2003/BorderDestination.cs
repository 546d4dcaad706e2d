/*
 * Fills one side of a shared BorderInfo from an XML Spreadsheet 2003 Border element. The Position
 * attribute chooses the accessor, LineStyle and Weight together give the model line style, and
 * Color becomes an index in the document's color cache. A missing Position or an out-of-range
 * Weight is rejected as an invalid file.
 */
using System;
using CYMENEX.Office;
using System.Xml;
using CYMENEX.SyvoRia.Model;
using CYMENEX.Office.Model;
using CYMENEX.Office.Export.Xml;
namespace CYMENEX.SyvoRia.Import.XmlSpreadsheet2003 {
	#region BorderDestination
	public class BorderDestination : LeafElementDestination<XmlSpreadsheet2003Importer> {
		readonly BorderInfo borderInfo;
		public BorderDestination(XmlSpreadsheet2003Importer importer, BorderInfo borderInfo)
			: base(importer) {
			this.borderInfo = borderInfo;
		}
		public override void ProcessElementOpen(XmlReader reader) {
			string borderPosition = Importer.ReadAttribute(reader, "Position", Importer.SpreadsheetNamespace);
			if (String.IsNullOrEmpty(borderPosition))
				Importer.ThrowInvalidFile();
			string lineStyle = Importer.ReadAttribute(reader, "LineStyle", Importer.SpreadsheetNamespace);
			if (String.IsNullOrEmpty(lineStyle))
				return; 
			// The weight is truncated, so 2.7 becomes 2. Anything outside 0 to 3 after truncation
			// is rejected.
			int weight = (int)Importer.GetFloatValue(reader, "Weight", 0, Importer.SpreadsheetNamespace);
			if (weight < 0 || weight > 3)
				Importer.ThrowInvalidFile();
			BorderInfoBorderAccessor accessor = GetBorderAccessor(borderPosition);
			accessor.SetLineStyle(borderInfo, BorderLineStyleConverter.GetModelLineStyle(lineStyle, weight));
			string color = Importer.ReadAttribute(reader, "Color", Importer.SpreadsheetNamespace);
			accessor.SetColorIndex(borderInfo, GetColorIndex(color));
		}
		/// <summary>
		/// The two diagonal cases also set a flag on borderInfo. Any text not listed, not only
		/// DiagonalRight, sets DiagonalUp.
		/// </summary>
		BorderInfoBorderAccessor GetBorderAccessor(string type) {
			switch (type) {
				case "Bottom":
					return BorderInfo.BottomBorderAccessor;
				case "Top":
					return BorderInfo.TopBorderAccessor;
				case "Left":
					return BorderInfo.LeftBorderAccessor;
				case "Right":
					return BorderInfo.RightBorderAccessor;
				case "DiagonalLeft":
					borderInfo.DiagonalDown = true;
					return BorderInfo.DiagonalBorderAccessor; 
				default:
					borderInfo.DiagonalUp = true;
					return BorderInfo.DiagonalBorderAccessor; 
			}
		}
		/// <summary>
		/// A missing color or the value Background gives an automatic color. Any other value is
		/// parsed as RGB by StyleDestination.
		/// </summary>
		int GetColorIndex(string color) {
			ColorModelInfo info = new ColorModelInfo();
			if (String.IsNullOrEmpty(color) || color == "Background")
				info.Auto = true;
			else
				info.Rgb = StyleDestination.GetRgbColor(color);
			return Importer.DocumentModel.Cache.ColorModelInfoCache.GetItemIndex(info);
		}
	}
	#endregion
}
