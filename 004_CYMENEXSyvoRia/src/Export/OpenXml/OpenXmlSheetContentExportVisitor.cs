/*
 * Writes each sheet's content part into the package as the exporter visits the workbook's sheets.
 * For a worksheet it first sets the default column width in characters, then adds the sheet part
 * under its mapped name, followed by comments, threaded comments and query tables. Chartsheets are
 * written only when the document allows charts.
 */
namespace CYMENEX.SyvoRia.Export.OpenXml {
	using System.Diagnostics;

	using CYMENEX.SyvoRia.Model;

	public class OpenXmlSheetContentExportVisitor : ISheetVisitor {
		readonly OpenXmlExporter exporter;
		public OpenXmlSheetContentExportVisitor(OpenXmlExporter exporter) {
			this.exporter = exporter;
		}
		public void Visit(Worksheet worksheet) {
			float columnWidth;
			// With enhanced column width the workbook calculator yields the width directly;
			// otherwise it is computed from the maximum digit width in pixels and then padded with
			// gaps.
			if (exporter.Workbook.CompatibilityOptions.EnhancedColumnWidth)
				columnWidth = exporter.Workbook.ColumnWidthCalculator.GetColumnWidth(worksheet);
			else {
				IColumnWidthCalculationService calculator = exporter.Workbook.GetService<IColumnWidthCalculationService>();
				Debug.Assert(calculator != null);
				float maxDigitWidthInPixels = exporter.Workbook.MaxDigitWidthInPixels;
				columnWidth = calculator.CalculateDefaultColumnWidthInChars(worksheet, maxDigitWidthInPixels);
				columnWidth = calculator.AddGaps(columnWidth, maxDigitWidthInPixels);
			}
			// Set before the sheet content is exported on the following lines.
			exporter.SetActiveSheetDefaultColumnWidthInChars(columnWidth);
			string resultSheetName = exporter.SheetNamesTable[worksheet.Name];
			exporter.AddPackageContent(resultSheetName, exporter.ExportSheetContent());
			exporter.AddCommentsContent();
			exporter.AddThreadedCommentsContent();
			exporter.PopulateQueryTables(worksheet);
		}
		public void Visit(Chartsheet chartsheet) {
			if (!exporter.Workbook.DocumentCapabilities.ChartsAllowed)
				return;
			string packageName = exporter.SheetNamesTable[chartsheet.Name];
			exporter.AddPackageContent(packageName, exporter.ExportChartsheetContent());
		}
	}
}
