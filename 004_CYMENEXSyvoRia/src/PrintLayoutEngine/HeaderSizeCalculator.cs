/*
 * Computes the printed heading size for a worksheet. The result is Size.Empty when headings are
 * not printed; otherwise the width comes from the row header width and the height from the default
 * row height, and both are multiplied by the scale factor.
 */
using CYMENEX.SyvoRia.Model;
using System.Drawing;
using CYMENEX.Office.Layout;
using System;
namespace CYMENEX.SyvoRia.PrintLayoutEngine {
	#region HeaderSizeCalculator
	public static class HeaderSizeCalculator {
		public static Size GetHeaderSize(Worksheet sheet, int lastVisibleRowModelIndex, float scaleFactor) {
			Size result = Size.Empty;
			if (!sheet.PrintSetup.PrintHeadings)
				return result;
			IColumnWidthCalculationService columnWidthCalculationService = sheet.Workbook.GetService<IColumnWidthCalculationService>();
			result.Width = CalculateHeaderWidth(sheet, lastVisibleRowModelIndex, scaleFactor);
			// The cast truncates, so a scaled height of 20.9 becomes 20.
			int headerHeightLayoutUnits = (int)(columnWidthCalculationService.CalculateDefaultRowHeight(sheet) * scaleFactor);
			result.Height = headerHeightLayoutUnits;
			return result;
		}
		static int CalculateHeaderWidth(Worksheet sheet, int lastRow, float scaleFactor) {
			DocumentModel documentModel = sheet.Workbook;
			int headerWidthInPixel = documentModel.ViewOptions.RowHeaderWidth;
			DocumentLayoutUnitConverter converter = documentModel.LayoutUnitConverter;
			int headerPixelToLayoutUnits = converter.PixelsToLayoutUnits(headerWidthInPixel, converter.ScreenDpiX);
			// A zero or negative configured width falls back to a width sized to the largest row
			// number. For example, lastRow 999 prints as "1000", which is 4 digits, so the width
			// is 5 MaxDigitWidth units. The minimum is 3.
			int result = Math.Max(0, headerPixelToLayoutUnits);
			if (result == 0) {
				int minTextExtent = (lastRow + 1).ToString().Length;
				result = (int)(documentModel.MaxDigitWidth * Math.Max(minTextExtent + 1, 3));
			}
			return (int)(result * scaleFactor);
		}
	}
	#endregion
}
