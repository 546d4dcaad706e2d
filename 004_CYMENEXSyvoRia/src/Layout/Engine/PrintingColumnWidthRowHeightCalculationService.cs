/*
 * Computes row and header heights for printing in the workbook's row units. Row measurement runs
 * with the print layout manager disabled, and finally blocks enable it again even when measuring
 * throws. Hidden rows give 0, indexes without a Row object use the default height, and the default
 * height is read from the sheet's cache or computed, cached and then padded.
 */
using System;
using CYMENEX.SyvoRia.Model;

namespace CYMENEX.SyvoRia.Layout.Engine {
	#region PrintingColumnWidthRowHeightCalculationService
	public class PrintingColumnWidthRowHeightCalculationService : PreciseColumnWidthCalculationService {
		public override int CalculateRowHeight(Worksheet sheet, Row row) {
			if (row.HasValidCachedHeight)
				return (int)sheet.Workbook.RowUnitConverter((float)row.CachedHeight);
			else {
				// Rounded to whole model units before conversion, unlike CalculateRowHeightF,
				// which converts the unrounded height.
				int rowHeightInModelUnits = (int)Math.Round(CalculateRowHeightCoreOldService(sheet, row));
				return (int)sheet.Workbook.RowUnitConverter((float)rowHeightInModelUnits);
			}
		}
		public override float CalculateRowHeightF(Worksheet sheet, int rowIndex) {
			if (!sheet.IsRowVisible(rowIndex))
				return 0;
			Row row = sheet.Rows.TryGetRow(rowIndex);
			if (row == null)
				return CalculateDefaultRowHeightF(sheet);
			return sheet.Workbook.RowUnitConverter(CalculateRowHeightCoreOldService(sheet, row));
		}
		public override float CalculateDefaultRowHeightF(Worksheet sheet) {
			float heightInModelUnits;
			if (!sheet.TryGetCachedDefaultRowHeightWithPadding(out heightInModelUnits)) {
				sheet.Workbook.DisablePrintLayoutManager();
				try {
					float paddingInModelUnits;
					CalculateAndCacheDefaultRowHeight(sheet, out heightInModelUnits, out paddingInModelUnits);
					heightInModelUnits += paddingInModelUnits;
				}
				finally {
					sheet.Workbook.EnablePrintLayoutManager();
				}
			}
			return sheet.Workbook.RowUnitConverter(heightInModelUnits);
		}
		public override int CalculateHeaderHeight(Worksheet sheet) {
			DocumentModel workbook = sheet.Workbook;
			// The header is the cached default Normal-style row height plus padding for the Normal
			// style's bottom border, rounded to the nearest whole unit.
			float heightInLayoutUnitsF = GetRowHeightInLayoutUnitsF(workbook, GetCachedDefaultNormalRowHeight(workbook));
			float paddingInLayoutUnitsF = GetPaddingInLayoutUnitsF(workbook, workbook.StyleSheet.CellStyles.Normal.FormatInfo.BorderInfo.BottomLineStyle);
			return (int)Math.Round(workbook.RowUnitConverter(heightInLayoutUnitsF + paddingInLayoutUnitsF));
		}
		float CalculateRowHeightCoreOldService(Worksheet sheet, Row row) {
			sheet.Workbook.DisablePrintLayoutManager();
			try {
				return CalculateRowHeightCore(sheet, row);
			}
			finally {
				sheet.Workbook.EnablePrintLayoutManager();
			}
		}
	}
	#endregion
}
