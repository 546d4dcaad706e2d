/*
 * Converts column widths, counted in widths of the default font's widest digit, to layout widths.
 * When a column has no range or no width, it falls back to the sheet's default or base column
 * width. The digit width is computed on first use and cached until Clear.
 */
using System;
using CYMENEX.SyvoRia;
using CYMENEX.SyvoRia.Model;
using CYMENEX.Office.Drawing;
using CYMENEX.Office;
using SyvoRiaModel = CYMENEX.SyvoRia.Model;

namespace CYMENEX.SyvoRia.TileLayout.View {
	#region ColumnWidthCalculationService
	public class ColumnWidthCalculationService : IColumnWidthCalculationService, IDisposable {
		#region Fields
		readonly SyvoRiaModel.DocumentModel documentModel;
		float maxDigitWidth;
		#endregion

		#region Constructors
		public ColumnWidthCalculationService(SyvoRiaModel.DocumentModel documentModel) {
			this.documentModel = documentModel;
		}
		#endregion

		#region Properties
		SyvoRiaModel.DocumentModel DocumentModel { get { return documentModel; } }
		ILayoutUnitManager LayoutUnitManager { get { return DocumentModel.ViewLayoutUnitManager; } }
		/// <summary>
		/// Zero marks the cache as empty; it is then filled from the default run font in the view
		/// font cache.
		/// </summary>
		public float MaxDigitWidth {
			get {
				if (maxDigitWidth == 0f) {
					FontCache fontCache = LayoutUnitManager.FontCache;
					int fontInfoIndex = DocumentModel.GetDefaultRunFontInfo().GetFontInfoIndexCore(DocumentModel, fontCache);
					maxDigitWidth = fontCache[fontInfoIndex].MaxDigitWidth;
				}
				return maxDigitWidth;
			}
		}
		#endregion

		#region IColumnWidthCalculationService Members

		#region PotentialWidth
		/// <summary>
		/// Unlike GetLayoutWidth, this ignores visibility, so hidden columns still report a width.
		/// </summary>
		public int GetPotentialLayoutWidth(Worksheet sheet, int columnIndex) {
			IColumnRange columnRange = sheet.Columns.TryGetColumnRange(columnIndex);
			if (columnRange == null)
				return GetLayoutWidth(sheet);
			if (columnRange.Width == 0)
				return GetLayoutWidth(columnRange.Sheet);
			return ColumnToLayoutWidth(columnRange.Width);
		}
		#endregion

		#region ActualWidth
		public int GetLayoutWidth(IColumnRange columnRange) {
			if (!columnRange.IsVisible)
				return 0;
			// A zero width without the custom flag means "use the sheet default"; a custom zero
			// width is converted as given.
			if (columnRange.Width == 0 && !columnRange.IsCustomWidth)
				return GetLayoutWidth(columnRange.Sheet);
			return ColumnToLayoutWidth(columnRange.Width);
		}
		public int GetLayoutWidth(Worksheet sheet, int columnIndex) {
			IColumnRange columnRange = sheet.Columns.TryGetColumnRange(columnIndex);
			if (columnRange == null)
				return GetLayoutWidth(sheet);
			else
				return GetLayoutWidth(columnRange);
		}
		public int GetLayoutWidth(Worksheet sheet) {
			SheetFormatProperties extends = sheet.Properties.FormatProperties;
			if(extends.DefaultColumnWidth != 0)
				return ColumnToLayoutWidth(extends.DefaultColumnWidth);
			else
				return CalculateDefaultLayoutWidth(extends.BaseColumnWidth);
		}
		/// <summary>
		/// A base width of 1 or more adds the digit gaps and rounds up to a multiple of 8. Example:
		/// digit width 7, base 8 and gaps 5 give 56 + 5 = 61, which rounds up to 64. Below 1, the
		/// gaps are multiplied by baseWidth, so a base of 0 adds none.
		/// </summary>
		int CalculateDefaultLayoutWidth(int baseWidth) {
			int layoutGaps = DocumentModel.ColumnWidthCalculator.GetLayoutGaps(MaxDigitWidth, LayoutUnitManager);
			int baseLayoutWidth = ColumnToLayoutWidth(baseWidth);
			if (baseWidth < 1)
				return baseLayoutWidth + layoutGaps * baseWidth;
			else
				return ((baseLayoutWidth + layoutGaps + 7) / 8) * 8;
		}
		#endregion

		#region ColumnToLayoutWidth
		/// <summary>
		/// Example with digit width 7 and column width 8.43: (2158.08 + 18) / 256 * 7 = 59.5,
		/// truncated to 59.
		/// </summary>
		public int ColumnToLayoutWidth(float columnWidth) {
			return (int)((256f * columnWidth + (int)(128f / MaxDigitWidth)) / 256f * MaxDigitWidth);
		}
		#endregion

		public void Clear() {
			maxDigitWidth = 0;
		}
		#endregion

		#region IDisposable Members
		public void Dispose() {
		}
		#endregion
	}
	#endregion
}
