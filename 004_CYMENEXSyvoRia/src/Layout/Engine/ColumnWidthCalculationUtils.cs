/*
 * Converts column widths between character counts, whole pixels and layout units, using the
 * workbook's maximum digit width and a gap of padding pixels derived from it. Stored widths are
 * characters without the gap: AddGaps folds the gap in, GetWidth scales characters to pixels or
 * layout units, and RemoveGaps turns a pixel width back into characters. The column lookups fall
 * back to the sheet default for a missing range or a zero, non-custom width.
 */
using System;
using CYMENEX.SyvoRia.Model;
using CYMENEX.Office;
using CYMENEX.Office.Layout;

namespace CYMENEX.SyvoRia.Layout.Engine {
	public static class ColumnWidthCalculationUtils {
		public static float GetMinColumnWidthToBeUnhidden(float maxDigitWidthInPixels) {
			float widthInPixels = AddGaps(1, maxDigitWidthInPixels);
			return 0.5f / (maxDigitWidthInPixels * widthInPixels);
		}
		/// <summary>
		/// The gap is at least 5 pixels, so 1 pixel never exceeds it and this is 1 / (digit width +
		/// gap) in hundredths; a 7-pixel digit gives 1/12 = 0.08.
		/// </summary>
		public static float GetMinVisibleColumnWidth(float maxDigitWidthInPixels) {
			return RemoveGaps(1, maxDigitWidthInPixels);
		}
		public static float ConvertColumnWidthInChars(Worksheet sheet, float columnWidth) {
			float maxDigitWidth = GetMaxDigitWidthInPixels(sheet.Workbook);
			int widthInPixels = GetWidth(columnWidth, maxDigitWidth);
			return RemoveGaps(widthInPixels, maxDigitWidth);
		}
		/// <summary>
		/// A visible column with a custom or nonzero width returns its stored width unchanged; a
		/// null range or an unset non-custom width uses the sheet default, and a hidden column
		/// yields 0.
		/// </summary>
		public static float CalculateColumnWidthInCharsRound(Worksheet sheet, IColumnRange columnRange) {
			float maxDigitWidth = GetMaxDigitWidthInPixels(sheet.Workbook);
			if (columnRange == null)
				return CalcDefColumnWidthInChars(sheet, maxDigitWidth);
			if (!columnRange.IsVisible)
				return 0;
			if (!columnRange.IsCustomWidth && columnRange.Width == 0)
				return CalcDefColumnWidthInChars(sheet, maxDigitWidth);
			return columnRange.Width;
		}
		/// <summary>
		/// A nonzero DefaultColumnWidth wins; otherwise the pixel default from BaseColumnWidth is
		/// stripped of its gap, so base 8 with a 7-pixel digit gives 64 pixels and (64 - 5) / 7 =
		/// 8.43 characters.
		/// </summary>
		public static float CalcDefColumnWidthInChars(Worksheet sheet, float maxDigitWidthInPixels) {
			SheetFormatProperties formatProperties = sheet.Properties.FormatProperties;
			float defaultColumnWidth = formatProperties.DefaultColumnWidth;
			if (defaultColumnWidth != 0)
				return defaultColumnWidth;
			int defaultWidthInPixels = CalcDefaultColumnWidthInPixelsCore(formatProperties.BaseColumnWidth, maxDigitWidthInPixels);
			return RemoveGaps(defaultWidthInPixels, maxDigitWidthInPixels);
		}
		/// <summary>
		/// From a base of 1 up, digits plus gap are rounded up to a multiple of 8 pixels: base 8 at
		/// digit 7 gives 56 + 5 = 61, raised to 64. Below 1 the gap is scaled by the base, so base
		/// 0.5 gives 3 + 2.5, truncated to 5.
		/// </summary>
		public static int CalcDefaultColumnWidthInPixelsCore(float baseColumnWidth, float maxDigitWidthInPixels) {
			int gaps = CalcColumnGaps(maxDigitWidthInPixels);
			int result = GetWidth(baseColumnWidth, maxDigitWidthInPixels);
			if (baseColumnWidth < 1)
				result = (int)(result + gaps * baseColumnWidth);
			else
				result = ((result + gaps + 7) / 8) * 8;
			return result;
		}
		/// <summary>
		/// Adds a bias of 128/digit width in 1/256 units, then scales and truncates: 8 characters
		/// at digit 7 give (2048 + 18) / 256 * 7 = 56.49, so 56.
		/// </summary>
		public static int GetWidth(float widthInChars, float maxDigitWidth) {
			return (int)((256 * widthInChars + (int)(128f / maxDigitWidth)) / 256 * maxDigitWidth);
		}
		public static float GetWidthInCharsNoGaps(float width, float maxDigitWidth) {
			return (float)((int)(width / maxDigitWidth * 100 + 0.5) / 100.0);
		}
		/// <summary>
		/// The full gap is added from one character up and a proportional share below that,
		/// truncated to 1/256 of a character: 8 characters at digit 7 with gap 5 give 61/7, stored
		/// as 8.7109375.
		/// </summary>
		static float GetWidthInCharsWithGaps(float widthInCharsWithoutGaps, float gaps, float maxDigitWidth) {
			float trimmedWidthInPixels = widthInCharsWithoutGaps >= 1 ? 1 : widthInCharsWithoutGaps;
			return (float)((int)((widthInCharsWithoutGaps * maxDigitWidth + trimmedWidthInPixels * gaps) / maxDigitWidth * 256.0) / 256.0);
		}
		/// <summary>
		/// If the width does not exceed the gap, or less than one character remains without it, the
		/// width is divided by digit plus gap instead; 10 pixels with gap 5 and digit 7 give 0.83.
		/// </summary>
		static float RemoveGapsCore(float width, float gaps, float maxDigitWidth) {
			if (width > gaps) {
				float widthInChars = GetWidthInCharsNoGaps(width - gaps, maxDigitWidth);
				if (widthInChars >= 1)
					return widthInChars;
			}
			return GetWidthInCharsNoGaps(width, maxDigitWidth + gaps);
		}
		public static float GetMaxDigitWidthInPixels(DocumentModel workbook) {
			return workbook.MaxDigitWidthInPixels;
		}
		public static float GetMaxDigitWidthInLayoutUnitsF(DocumentModel workbook) {
			return workbook.MaxDigitWidth;
		}
		/// <summary>
		/// Twice a quarter of the digit width rounded up, never below 2, plus one: a 7-pixel digit
		/// gives 5, a 9-pixel digit 7.
		/// </summary>
		static int CalcColumnGaps(float maxDigitWidthInPixels) {
			int length = (int)Math.Ceiling(maxDigitWidthInPixels / 4.0);
			if (length < 2)
				length = 2;
			return length * 2 + 1;
		}
		public static float AddGaps(Worksheet sheet, float widthInCharsWithoutGaps) {
			DocumentModel workbook = sheet.Workbook;
			float maxDigitWidthInLayouts = GetMaxDigitWidthInLayoutUnitsF(workbook);
			float maxDigitWidthInPixels = GetMaxDigitWidthInPixels(workbook);
			float gapsInLayouts = GetGapsInLayouts(workbook, maxDigitWidthInPixels);
			return GetWidthInCharsWithGaps(widthInCharsWithoutGaps, gapsInLayouts, maxDigitWidthInLayouts);
		}
		public static float RemoveGaps(Worksheet sheet, float widthInCharacters) {
			DocumentModel workbook = sheet.Workbook;
			float maxDigitWidthInLayouts = GetMaxDigitWidthInLayoutUnitsF(workbook);
			float maxDigitWidthInPixels = GetMaxDigitWidthInPixels(workbook);
			float gapsInLayouts = GetGapsInLayouts(workbook, maxDigitWidthInPixels);
			float width = GetWidth(widthInCharacters, maxDigitWidthInLayouts);
			return RemoveGapsCore(width, gapsInLayouts, maxDigitWidthInLayouts);
		}
		/// <summary>
		/// The gap is sized in pixels, then converted through model units at the screen horizontal
		/// DPI into layout units.
		/// </summary>
		static float GetGapsInLayouts(DocumentModel workbook, float maxDigitWidthInPixels) {
			int pixels = CalcColumnGaps(maxDigitWidthInPixels);
			int modelUnits = workbook.UnitConverter.PixelsToModelUnits(pixels, ((DpiSupport)workbook).ScreenDpiX);
			return workbook.ToDocumentLayoutUnitConverter.ToLayoutUnits((float)modelUnits);
		}
		public static int CalculateColumnWidth(Worksheet sheet, int columnIndex, float maxDigitWitdhInLayouts, float maxDigitWidthInPixels) {
			IColumnRange columnRange = sheet.Columns.TryGetColumnRange(columnIndex);
			if (columnRange == null)
				return CalcDefColumnWidthInLayouts(sheet, maxDigitWitdhInLayouts, maxDigitWidthInPixels);
			if (!columnRange.IsVisible)
				return 0;
			if (!columnRange.IsCustomWidth && columnRange.Width == 0)
				return CalcDefColumnWidthInLayouts(sheet, maxDigitWitdhInLayouts, maxDigitWidthInPixels);
			return GetWidth(AddGaps(sheet, columnRange.Width), maxDigitWitdhInLayouts);
		}
		/// <summary>
		/// Unlike CalculateColumnWidth, hidden columns keep their width, and a zero width falls
		/// back to the default even when custom.
		/// </summary>
		public static int CalculateColumnWidthIgnoreHidden(Worksheet sheet, int columnIndex, float maxDigitWitdhInLayouts, float maxDigitWidthInPixels) {
			IColumnRange columnRange = sheet.Columns.TryGetColumnRange(columnIndex);
			if (columnRange == null || columnRange.Width == 0)
				return CalcDefColumnWidthInLayouts(sheet, maxDigitWitdhInLayouts, maxDigitWidthInPixels);
			return GetWidth(AddGaps(sheet, columnRange.Width), maxDigitWitdhInLayouts);
		}
		public static int CalcDefColumnWidthInLayouts(Worksheet sheet, float maxDigitWidthInLayouts, float maxDigitWidthInPixels) {
			float defColumnWidthInChars = CalcDefColumnWidthInChars(sheet, maxDigitWidthInPixels);
			return GetWidth(AddGaps(sheet, defColumnWidthInChars), maxDigitWidthInLayouts);
		}
		public static float AddGaps(float widthInCharsWithoutGaps, float maxDigitWidthInPixels) {
			int gaps = CalcColumnGaps(maxDigitWidthInPixels);
			return GetWidthInCharsWithGaps(widthInCharsWithoutGaps, gaps, maxDigitWidthInPixels);
		}
		public static float RemoveGaps(int widthInPixels, float maxDigitWidthInPixels) {
			int gaps = CalcColumnGaps(maxDigitWidthInPixels);
			return RemoveGapsCore(widthInPixels, gaps, maxDigitWidthInPixels);
		}
		public static int CalcDefColumnWidthInPixels(Worksheet sheet, float maxDigitWidthInPixels) {
			SheetFormatProperties formatProperties = sheet.Properties.FormatProperties;
			float defaultColumnWidth = formatProperties.DefaultColumnWidth;
			if (defaultColumnWidth != 0) {
				float widthInPixels = AddGaps(defaultColumnWidth, maxDigitWidthInPixels);
				return GetWidth(widthInPixels, maxDigitWidthInPixels);
			}
			return CalcDefaultColumnWidthInPixelsCore(formatProperties.BaseColumnWidth, maxDigitWidthInPixels);
		}
		/// <summary>
		/// 8 characters at digit 7 become 8.7109375 with the gap, then GetWidth gives 61 pixels.
		/// </summary>
		public static int CalculateColumnWidthInPixels(Worksheet sheet, int columnIndex) {
			float maxDigitWidthInPixels = GetMaxDigitWidthInPixels(sheet.Workbook);
			IColumnRange columnRange = sheet.Columns.TryGetColumnRange(columnIndex);
			if (columnRange == null)
				return CalcDefColumnWidthInPixels(sheet, maxDigitWidthInPixels);
			if (!columnRange.IsVisible)
				return 0;
			if (!columnRange.IsCustomWidth && columnRange.Width == 0)
				return CalcDefColumnWidthInPixels(sheet, maxDigitWidthInPixels);
			return GetWidth(AddGaps(columnRange.Width, maxDigitWidthInPixels), maxDigitWidthInPixels);
		}
	}
}
