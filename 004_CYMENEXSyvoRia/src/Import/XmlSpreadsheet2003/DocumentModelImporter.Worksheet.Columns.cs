/*
 * Reads a column element of an XML Spreadsheet 2003 worksheet into a column range of the current
 * worksheet. The range starts at the one-based Index attribute, or just after the importer's
 * LastColumnIndex. Span adds extra columns, and LastColumnIndex is then updated so the next column
 * element without an index follows on. The width, given in points, goes to model units and then to
 * layout units, or to pixels with gaps removed and a cap of 255. The hidden, best-fit and
 * style-format attributes are applied after that.
 */
using System;
using System.Xml;

using CYMENEX.SyvoRia.Model;
using CYMENEX.SyvoRia.Import;
using CYMENEX.Drawing;
using CYMENEX.Office;
using CYMENEX.SyvoRia.Export;
using CYMENEX.SyvoRia.Utils;

namespace CYMENEX.SyvoRia.Import.XmlSpreadsheet2003 {
	#region ColumnDestination
	public class ColumnDestination : LeafElementDestination<XmlSpreadsheet2003Importer> {
		public ColumnDestination(XmlSpreadsheet2003Importer importer)
			: base(importer) {
		}
		Worksheet Worksheet { get { return Importer.CurrentWorksheet; } }
		public override void ProcessElementOpen(XmlReader reader) {
			var start = Importer.GetIntegerValue(reader, XmlSpreadsheet2003Keys.IndexAttribute, -1, Importer.SpreadsheetNamespace);
			// With no Index and LastColumnIndex 3, start is 4. Span 2 makes span 6, so zero-based
			// columns 3 to 5 are created and LastColumnIndex becomes 6.
			if (start <= 0)
				start = Importer.LastColumnIndex + 1;
			int span = Importer.GetIntegerValue(reader, XmlSpreadsheet2003Keys.SpanAttribute, 0, Importer.SpreadsheetNamespace) + start;
			if (span <= 0)
				Importer.ThrowInvalidFile("Invalid last column index");
			Importer.LastColumnIndex = span;
			Column column = Worksheet.Columns.CreateNewColumnRange(start - 1, span - 1);
			bool isHidden = Importer.GetOnOffValue(reader, XmlSpreadsheet2003Keys.HiddenAttribute, false, Importer.SpreadsheetNamespace);
			float width = Importer.GetWpSTFloatValue(
				reader,
				XmlSpreadsheet2003Keys.WidthAttribute,
				System.Globalization.NumberStyles.Any,
				float.MinValue,
				Importer.SpreadsheetNamespace);
			// float.MinValue marks a missing width. A negative width gives the maximum width of
			// 255.
			if (width != float.MinValue) {
				column.IsCustomWidth = true;
				if (width < 0)
					column.Width = 255;
				else {
					width = Importer.DocumentModel.UnitConverter.PointsToModelUnitsF(width);
					if (Importer.DocumentModel.CompatibilityOptions.EnhancedColumnWidth) {
						width = Importer.DocumentModel.ToDocumentLayoutUnitConverter.ToLayoutUnits(width);
						Importer.DocumentModel.ColumnWidthCalculator.SetLayoutWidth(column, width);
						// With enhanced widths, a layout width that ends up as 0 hides the column.
						isHidden |= column.Width == 0;
					} else {
						width = Importer.DocumentModel.UnitConverter.ModelUnitsToPixelsF(width);
						if (width == 0)
							isHidden = true;
						else {
							IColumnWidthCalculationService calculationService = Importer.DocumentModel.GetService<IColumnWidthCalculationService>();
							width = calculationService.RemoveGaps((int)width, Worksheet.Workbook.MaxDigitWidthInPixels);
						}
						column.Width = Math.Min(255, width);
					}
				}
			}
			// Best fit is on unless the AutoFitWidth attribute turns it off.
			column.BestFit = Importer.GetOnOffValue(reader, XmlSpreadsheet2003Keys.AutoFitWidthAttribute, true, Importer.SpreadsheetNamespace);
			column.IsHidden = isHidden;
			string styleId = Importer.ReadAttribute(reader, XmlSpreadsheet2003Keys.StyleIdAttribute, Importer.SpreadsheetNamespace);
			// A column without a style id uses the "Default" style. A style index of 0 or a
			// missing mapping leaves the column format unchanged.
			if(String.IsNullOrEmpty(styleId))
				styleId = "Default";
			int styleIndex;
			if (Importer.StyleSheet.CellFormatIndexTable.TryGetValue(styleId, out styleIndex)) {
				if (styleIndex > 0) {
					int index;
					if (Importer.StyleSheet.CellFormatTable.TryGetValue(styleIndex, out index))
						column.AssignCellFormatIndex(index);
				}
			}
		}
	}
	#endregion
}
