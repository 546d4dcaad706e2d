/*
 * Converts worksheet column widths between characters, layout units and pixels, and works out the
 * displayed width of a single column or the sheet default. Several members pass straight to
 * ColumnWidthCalculationUtils. The class computes three things itself: layout-to-character
 * conversion, a fallback default width when the sheet's DefaultColumnWidth is zero, and the
 * per-column choice between hidden, default and stored width. The two-argument
 * CalculateColumnWidth derives both max digit widths from the workbook. It then forwards them to
 * the four-argument overload, which callers can also use directly with digit widths they have
 * already computed. Virtual members let subclasses change how widths are measured and where digit
 * widths come from.
 */
#region Using Directives

using CYMENEX.Office;
using CYMENEX.Office.Layout;
using CYMENEX.Printing;
using CYMENEX.Office.Utilities;
using CYMENEX.Drawing;
using CYMENEX.IO;
using CYMENEX.Pdf;
using CYMENEX.Printing.Native;
using CYMENEX.Printing.PageLayoutModel;
using CYMENEX.SyvoRia.Commands;
using CYMENEX.SyvoRia.Model;
using System.Drawing.Text;
using CYMENEX.Office.Commands;

using CYMENEX.SyvoRia.Model.History;

using CYMENEX.SyvoRia;
using CYMENEX.SyvoRia.Commands.Internal;
using CYMENEX.SyvoRia.Internal;
#endregion

namespace CYMENEX.SyvoRia.Layout.Engine {
	public class FastColumnWidthCalculationService : RowsDimensionCalculatorBase, IColumnWidthCalculationService {
		#region IColumnWidthCalculationService Members
		/// <summary>
		/// Reads the workbook's MaxDigitWidthInPixels property directly rather than calling the
		/// virtual CalculateMaxDigitWidthInPixels, so overriding that method does not change this
		/// conversion.
		/// </summary>
		public int ConvertCharactersToPixels(Worksheet sheet, float widthInCharacters) {
			float maxDigitWidthInPixels = sheet.Workbook.MaxDigitWidthInPixels;
			return ColumnWidthCalculationUtils.GetWidth(widthInCharacters, maxDigitWidthInPixels);
		}
		public float ConvertLayoutsToCharacters(Worksheet sheet, float widthInLayouts) {
			DocumentModel documentModel = sheet.Workbook;
			// A 5-pixel margin, converted to model units at the screen's horizontal DPI and then
			// to layout units; any width up to this margin counts as zero characters.
			float transparentRectangleSize = documentModel.ToDocumentLayoutUnitConverter.ToLayoutUnits(documentModel.UnitConverter.PixelsToModelUnits(5, documentModel.ScreenDpiX));
			float widthInCharsLayout = documentModel.MaxDigitWidth;
			if (widthInLayouts <= transparentRectangleSize)
				return 0;
			float widthWithoutTransparentRectangle = widthInLayouts - transparentRectangleSize;
			// Rounds half up to two decimals. For example, a remainder of 20 with a digit width of
			// 7 gives 2.857, then (int)(285.71 + 0.5) = 286, which returns 2.86.
			int w1 = (int)(widthWithoutTransparentRectangle / widthInCharsLayout * 100 + 0.5);
			double w2 = w1 / 100.0;
			return (float)w2;
		}
		/// <summary>
		/// Returns the sheet's DefaultColumnWidth unchanged when it is non-zero. When it is zero,
		/// the fallback adds a 3-pixel gap to BaseColumnWidth with no 1/256 truncation, unlike the
		/// 5-pixel fallback used by CalculateDefaultColumnWidth.
		/// </summary>
		public virtual float CalculateDefaultColumnWidthInChars(Worksheet sheet, float maxDigitWidthInPixels) {
			float maxDigitWidth = CalculateMaxDigitWidthInLayoutUnits(sheet.Workbook);
			SheetFormatProperties formatProperties = sheet.Properties.FormatProperties;
			float defaultColumnWidth = formatProperties.DefaultColumnWidth;
			if (defaultColumnWidth == 0)
				return CalculateDefaultColumnWidthInCharsCore_Old(sheet, maxDigitWidth);
			return defaultColumnWidth;
		}
		/// <summary>
		/// The character width, taken from the sheet or derived by CalculateDefaultColumnWidthCore,
		/// is scaled by maxDigitWidthInLayouts through MeasureCellWidth. The result is therefore in
		/// the same units as that digit width.
		/// </summary>
		public int CalculateDefaultColumnWidth(Worksheet sheet, float maxDigitWidthInLayouts, float maxDigitWidthInPixels) {
			SheetFormatProperties formatProperties = sheet.Properties.FormatProperties;
			float width = formatProperties.DefaultColumnWidth;
			if (width == 0)
				width = CalculateDefaultColumnWidthCore(sheet, maxDigitWidthInLayouts);
			return MeasureCellWidth(width, maxDigitWidthInLayouts);
		}
		public int CalculateDefaultColumnWidthInPixels(Worksheet sheet, float maxDigitWidthInPixels) {
			return ColumnWidthCalculationUtils.CalcDefColumnWidthInPixels(sheet, maxDigitWidthInPixels);
		}
		public int CalculateColumnWidth(Worksheet sheet, int columnIndex) {
			float maxDigitWitdhInLayouts = CalculateMaxDigitWidthInLayoutUnits(sheet.Workbook);
			float maxDigitWidthInPixels = CalculateMaxDigitWidthInPixels(sheet.Workbook);
			return CalculateColumnWidth(sheet, columnIndex, maxDigitWitdhInLayouts, maxDigitWidthInPixels);
		}
		/// <summary>
		/// The checks run in order. A column with no range gets the default width, and a hidden
		/// column returns 0 before its width is looked at. A non-custom zero width also gets the
		/// default. Any other width, including a custom width of zero, has the sheet's gaps added
		/// and is then measured.
		/// </summary>
		public virtual int CalculateColumnWidth(Worksheet sheet, int columnIndex, float maxDigitWitdhInLayouts, float maxDigitWidthInPixels) {
			IColumnRange columnWidthInfo = sheet.Columns.TryGetColumnRange(columnIndex);
			if (columnWidthInfo == null)
				return CalculateDefaultColumnWidth(sheet, maxDigitWitdhInLayouts, maxDigitWidthInPixels);
			else if (!columnWidthInfo.IsVisible)
				return 0;
			else if (!columnWidthInfo.IsCustomWidth && columnWidthInfo.Width == 0f)
				return CalculateDefaultColumnWidth(sheet, maxDigitWitdhInLayouts, maxDigitWidthInPixels);
			else
				return MeasureCellWidth(ColumnWidthCalculationUtils.AddGaps(sheet, columnWidthInfo.Width), maxDigitWitdhInLayouts);
		}
		/// <summary>
		/// Visibility is not checked here, and a zero width falls back to the default whether or
		/// not it is custom. A hidden column with a stored width therefore reports that width, not
		/// 0.
		/// </summary>
		public int CalculateColumnWidthIgnoreHidden(Worksheet sheet, int columnIndex, float maxDigitWitdhInLayouts, float maxDigitWidthInPixels) {
			IColumnRange columnWidthInfo = sheet.Columns.TryGetColumnRange(columnIndex);
			if (columnWidthInfo == null || columnWidthInfo.Width == 0)
				return CalculateDefaultColumnWidth(sheet, maxDigitWitdhInLayouts, maxDigitWidthInPixels);
			else
				return MeasureCellWidth(ColumnWidthCalculationUtils.AddGaps(sheet, columnWidthInfo.Width), maxDigitWitdhInLayouts);
		}
		public int CalculateColumnWidthInPixels(Worksheet sheet, int columnIndex) {
			return ColumnWidthCalculationUtils.CalculateColumnWidthInPixels(sheet, columnIndex);
		}
		#endregion
		protected virtual float CalculateDefaultColumnWidthCore(Worksheet sheet, float maxDigitWidth) {
			DocumentLayoutUnitConverter unitConverter = sheet.Workbook.LayoutUnitConverter;
			float gap = unitConverter.PixelsToLayoutUnitsF(5f, unitConverter.ScreenDpiX);
			int baseWidth = sheet.Properties.FormatProperties.BaseColumnWidth;
			// Adds a 5-pixel gap to the base width, expressed in digits and truncated to 1/256
			// steps. For example base 8, digit width 7 and gap 5 give (int)(61 / 7 * 256) = 2230,
			// and 2230 / 256 = 8.71.
			return (int)((baseWidth * maxDigitWidth + gap) / maxDigitWidth * 256) / 256f;
		}
		/// <summary>
		/// For example, if the 3-pixel gap came to 3 layout units with a digit width of 7 and a
		/// base of 8, the result is 8 + 3/7 = 8.43.
		/// </summary>
		private float CalculateDefaultColumnWidthInCharsCore_Old(Worksheet sheet, float maxDigitWidth) {
			DocumentLayoutUnitConverter unitConverter = sheet.Workbook.LayoutUnitConverter;
			float gap = unitConverter.PixelsToLayoutUnitsF(3f, unitConverter.ScreenDpiX);
			float baseWidth = sheet.Properties.FormatProperties.BaseColumnWidth;
			float defaultWidth = gap / maxDigitWidth;
			return baseWidth + defaultWidth;
		}
		/// <summary>
		/// Every column width this class returns in layout units passes through this hook, so an
		/// override changes default, stored and ignore-hidden widths alike.
		/// </summary>
		protected virtual int MeasureCellWidth(float width, float maxDigitWidth) {
			return ColumnWidthCalculationUtils.GetWidth(width, maxDigitWidth);
		}
		public virtual float CalculateMaxDigitWidthInLayoutUnits(DocumentModel documentModel) {
			return ColumnWidthCalculationUtils.GetMaxDigitWidthInLayoutUnitsF(documentModel);
		}
		public virtual float CalculateMaxDigitWidthInPixels(DocumentModel documentModel) {
			return ColumnWidthCalculationUtils.GetMaxDigitWidthInPixels(documentModel);
		}
		/// <summary>
		/// The gap helpers forward unchanged to ColumnWidthCalculationUtils. Only the worksheet
		/// overload of RemoveGaps reads sheet state.
		/// </summary>
		public float AddGaps(float widthInCharacters, float maxDigitWidthInPixels) {
			return ColumnWidthCalculationUtils.AddGaps(widthInCharacters, maxDigitWidthInPixels);
		}
		public float RemoveGaps(Worksheet sheet, float widthInCharacters) {
			return ColumnWidthCalculationUtils.RemoveGaps(sheet, widthInCharacters);
		}
		public float RemoveGaps(int widthInPixels, float maxDigitWidthInPixels) {
			return ColumnWidthCalculationUtils.RemoveGaps(widthInPixels, maxDigitWidthInPixels);
		}
	}
}
