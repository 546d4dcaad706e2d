/*
 * Visits each sheet during XLSB export and adds a binary part for it to the package, naming the
 * part through the exporter's SheetNamesTable. For a worksheet, it first stores the default column
 * width for the active sheet on the exporter. It then generates pivot table relations, writes the
 * sheet through ExportWorksheet, and adds comments, threaded comments and query tables.
 * Chartsheets are written through ExportChartsheet.
 */
using CYMENEX.Drawing;
using CYMENEX.SyvoRia.Model;
using System.Diagnostics;

namespace CYMENEX.SyvoRia.Export.Xlsb {
    public class XlsbSheetContentExportVisitor : ISheetVisitor {
        private readonly XlsbExporter exporter;

        public XlsbSheetContentExportVisitor(XlsbExporter exporter) {
            this.exporter = exporter;
        }

        #region ISheetVisitor Members

        public void Visit(Worksheet worksheet) {
            float defaultColumnWidthInChars;
            // With enhanced column width, the workbook's calculator gives the width directly.
            // Otherwise the width is computed from the maximum digit width in pixels and then
            // widened by AddGaps.
            if (exporter.Workbook.CompatibilityOptions.EnhancedColumnWidth)
                defaultColumnWidthInChars = exporter.Workbook.ColumnWidthCalculator.GetColumnWidth(worksheet);
            else {
                IColumnWidthCalculationService columnWidthCalculator = exporter.Workbook.GetService<IColumnWidthCalculationService>();
                Debug.Assert(columnWidthCalculator != null);
                float digitWidthInPixels = exporter.Workbook.MaxDigitWidthInPixels;
                defaultColumnWidthInChars = columnWidthCalculator.CalculateDefaultColumnWidthInChars(worksheet, digitWidthInPixels);
                defaultColumnWidthInChars = columnWidthCalculator.AddGaps(defaultColumnWidthInChars, digitWidthInPixels);
            }
            // The width is stored on the exporter before the worksheet part is added.
            exporter.SetActiveSheetDefaultColumnWidthInChars(defaultColumnWidthInChars);
            string name = exporter.SheetNamesTable[worksheet.Name];
            exporter.GeneratePivotTableRelations();
            exporter.AddBinaryPackage(name, exporter.ExportWorksheet);
            exporter.AddCommentsContent();
            exporter.AddThreadedCommentsContent();
            exporter.PopulateQueryTables(worksheet);
        }
        public void Visit(Chartsheet chartsheet) {
            // When charts are not allowed, the chartsheet is skipped and no part is added.
            if (!exporter.Workbook.DocumentCapabilities.ChartsAllowed)
                return;
            string name = exporter.SheetNamesTable[chartsheet.Name];
            exporter.AddBinaryPackage(name, exporter.ExportChartsheet);
        }
        #endregion
    }
}
