/*
 * Converts worksheet column widths between the model and OpenDocument spreadsheet column styles.
 * GetFormat builds a format from a column, substituting the sheet default width when the column
 * has the default sentinel. Generate writes that width as a style:column-width in inches. On
 * import, ReadAttributes fills both properties from XML, and ApplyFormatOnColumn then writes them
 * back onto a column. Each step picks between the enhanced layout-unit calculator and the
 * character-based calculation service, according to the workbook's EnhancedColumnWidth option.
 */
using System;
using System.Globalization;

using CYMENEX.SyvoRia.Model;
using CYMENEX.SyvoRia.Import.OpenDocument;
using System.Xml;
using CYMENEX.DataVisualization;
using CYMENEX.Export;
using CYMENEX.SyvoRia.Layout.Engine;

namespace CYMENEX.SyvoRia.Export.OpenDocument  {
	#region OdsColumnFormat
	public class OdsColumnFormat  {
		#region Static
		public static OdsColumnFormat GetFormat(Column column) {
			OdsColumnFormat result = new OdsColumnFormat();
			result.ColumnWidth = GetColumnWidth(column);
			// GetIsCustomWidth returns true, so formats built here always have
			// UseOptimalColumnWidth false.
			result.UseOptimalColumnWidth = !GetIsCustomWidth(column);
			return result;
		}
		public static bool IsHidden(Column column) {
			// A column counts as hidden only when its width is zero and it is also marked as
			// custom.
			return (column.Width == 0f) && (column.IsCustomWidth);
		}
		static float GetColumnWidth(Column column) {
			float result = column.Width;
			// The sentinel ColumnWidthInfo.DefaultValue means the column has no width of its own,
			// so the sheet-wide default is used instead.
			if (ColumnWidthInfo.DefaultValue == result)
				result = GetDefaultColumnWidth(column.Sheet, column.Sheet.Workbook);
			return result;
		}
		static float GetDefaultColumnWidth(Worksheet sheet, DocumentModel documentModel) {
			float defaultColumnWidth = sheet.Properties.FormatProperties.DefaultColumnWidth;
			// A zero sheet default means none is stored, so one is computed: in layout units when
			// EnhancedColumnWidth is on, otherwise in characters from the workbook's max digit
			// width in pixels.
			if (defaultColumnWidth == 0)
				if (documentModel.CompatibilityOptions.EnhancedColumnWidth)
					defaultColumnWidth = documentModel.ColumnWidthCalculator.GetColumnWidth(sheet);
				else {
					IColumnWidthCalculationService service = documentModel.GetService<IColumnWidthCalculationService>();
					defaultColumnWidth = service.CalculateDefaultColumnWidthInChars(sheet, sheet.Workbook.MaxDigitWidthInPixels);
				}
			return defaultColumnWidth;
		}
		static bool GetIsCustomWidth(Column column) {
			return true;
		}
		#endregion
		#region Properties
		public bool UseOptimalColumnWidth { get; set; }
		public float ColumnWidth { get; set; }
		#endregion
		public void ReadAttributes(XmlReader reader, OpenDocumentWorkbookImporter importer) {
			UseOptimalColumnWidth = importer.GetWpSTOnOffValue(reader, "style:use-optimal-column-width", UseOptimalColumnWidth);
			ColumnWidth = (float)importer.GetLength(reader, "style:column-width", ColumnWidth);
		}
		public void ApplyFormatOnColumn(Column column) {
			// Optimal-width or non-positive widths leave the column untouched, including its
			// IsCustomWidth flag.
			if (UseOptimalColumnWidth || ColumnWidth <= 0)
				return;
			DocumentModel workbook = column.Sheet.Workbook;
			if (workbook.CompatibilityOptions.EnhancedColumnWidth) {
				float layoutWidth = workbook.ToDocumentLayoutUnitConverter.ToLayoutUnits((float)ColumnWidth);
				workbook.ColumnWidthCalculator.SetLayoutWidthCore(column, layoutWidth);
			}
			else {
				// The width is converted from model units to pixels at screen DPI, then gaps are
				// removed to get a width in characters.
				int documentWidth = workbook.UnitConverter.ModelUnitsToPixels((int)ColumnWidth, workbook.ScreenDpi);
				IColumnWidthCalculationService service = workbook.GetService<IColumnWidthCalculationService>();
				float width = service.RemoveGaps(documentWidth, workbook.MaxDigitWidthInPixels);
				const float maxColumnWidthInChars = 255f;
				// Character widths are capped, so a computed 300 becomes 255.
				if (width > maxColumnWidthInChars) {
					width = maxColumnWidthInChars;
				}
				column.Width = width;
			}
			// Execution only reaches here when UseOptimalColumnWidth is false, so the column is
			// marked custom.
			column.IsCustomWidth = !UseOptimalColumnWidth;
		}
		public  void Generate(OpenDocumentExporter exporter) {
			exporter.WriteStartElement("table-column-properties", "urn:oasis:names:tc:opendocument:xmlns:style:1.0");
			try {
				float size = ConvertCharactersToInches((float)ColumnWidth, exporter.Workbook);
				// The width is written with one decimal in invariant culture, so 0.84 inches
				// becomes "0.8in".
				exporter.WriteStringAttr("column-width", "urn:oasis:names:tc:opendocument:xmlns:style:1.0", size.ToString("0.0", CultureInfo.InvariantCulture) + "in");
			}
			finally {
				exporter.WriteEndElement();
			}
		}
		float ConvertCharactersToInches(float width, DocumentModel workbook) {
			// Conversion uses the workbook's first sheet for its default and gap calculations.
			Worksheet sheet = workbook.Sheets[0];
			float layoutWidth;
			if (workbook.CompatibilityOptions.EnhancedColumnWidth)
				layoutWidth = workbook.ViewLayoutUnitManager.ColumnWidthCalculator.GetLayoutWidth(sheet);
			else {
				float maxDigitWidth = workbook.MaxDigitWidth;
				// In the character path, an optimal-width format uses the sheet's default width,
				// and a fixed one gets gaps added to the given width.
				if (UseOptimalColumnWidth)
					layoutWidth = ColumnWidthCalculationUtils.CalcDefColumnWidthInLayouts(sheet, maxDigitWidth, workbook.MaxDigitWidthInPixels);
				else layoutWidth = ColumnWidthCalculationUtils.GetWidth(ColumnWidthCalculationUtils.AddGaps(sheet, width), maxDigitWidth);
			}
			float convertedWidth = workbook.ToDocumentLayoutUnitConverter.ToModelUnits(layoutWidth);
			return workbook.UnitConverter.ModelUnitsToInchesF(convertedWidth);
		}
		public override bool Equals(object obj) {
			OdsColumnFormat info = obj as OdsColumnFormat;
			if (info == null) return false;
			else if (UseOptimalColumnWidth.Equals(info.UseOptimalColumnWidth) && ColumnWidth.Equals(info.ColumnWidth))
				return true;
			return false;
		}
		public override int GetHashCode() {
			// Only ColumnWidth is hashed, which stays consistent with Equals because equal formats
			// share the same width.
			return ColumnWidth.GetHashCode();
		}
		public OdsColumnFormat Clone() {
			OdsColumnFormat result = new OdsColumnFormat();
			result.ColumnWidth = ColumnWidth;
			result.UseOptimalColumnWidth = UseOptimalColumnWidth;
			return result;
		}
	}
	#endregion
}
