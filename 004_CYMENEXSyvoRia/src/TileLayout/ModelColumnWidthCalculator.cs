/*
 * Converts column widths between three units: integer layout widths from the view's column width
 * service, stored column widths in 1/256 steps of the max digit width, and content widths rounded
 * to hundredths after the padding and border gaps are removed. Getters fetch a layout width and
 * convert it forward. Setters go from content width to column width and store it on a Column or as
 * the sheet default; content width is capped at 255 first. ChangeGaps rewrites stored widths when
 * the EnhancedColumnWidth option flips, with undo history switched off.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CYMENEX.SyvoRia.Model;
using CYMENEX.Office.Drawing;

namespace CYMENEX.SyvoRia.TileLayout {
	#region ModelColumnWidthCalculator
	public class ModelColumnWidthCalculator {
		public ModelColumnWidthCalculator(DocumentModel documentModel) {
			DocumentModel = documentModel;
		}
		DocumentModel DocumentModel { get; }
		ILayoutUnitManager ViewUnitManager { get { return DocumentModel.ViewLayoutUnitManager; } }
		IColumnWidthCalculationService ViewCalculator { get { return ViewUnitManager.ColumnWidthCalculator; } }
		public float GetColumnWidth(Worksheet sheet, int columnIndex) {
			int layoutWidth = ViewCalculator.GetLayoutWidth(sheet, columnIndex);
			return LayoutToColumnWidth(layoutWidth);
		}
		public float GetColumnWidth(IColumnRange columnRange) {
			int layoutWidth = ViewCalculator.GetLayoutWidth(columnRange);
			return LayoutToColumnWidth(layoutWidth);
		}
		public float GetColumnWidth(Worksheet sheet) {
			int layoutWidth = ViewCalculator.GetLayoutWidth(sheet);
			return LayoutToColumnWidth(layoutWidth);
		}
		#region ContentWidth
		public float GetContentWidth(Worksheet sheet, int columnIndex) {
			int layoutWidth = ViewCalculator.GetLayoutWidth(sheet, columnIndex);
			return LayoutToContentWidth(layoutWidth);
		}
		public float GetContentWidth(IColumnRange columnRange) {
			int layoutWidth = ViewCalculator.GetLayoutWidth(columnRange);
			return LayoutToContentWidth(layoutWidth);
		}
		public float GetContentWidth(Worksheet sheet) {
			int layoutWidth = ViewCalculator.GetLayoutWidth(sheet);
			return LayoutToContentWidth(layoutWidth);
		}
		/// <summary>
		/// Column width goes to layout through the view calculator, then back through content
		/// width, so it is capped at 255 and snapped to the gap-aware grid.
		/// </summary>
		public void SetColumnWidthCore(Column column, float columnWidth) {
			int layoutWidth = ViewCalculator.ColumnToLayoutWidth(columnWidth);
			SetLayoutWidthCore(column, layoutWidth);
		}
		public void SetColumnWidthCore(Worksheet sheet, float columnWidth) {
			int layoutWidth = ViewCalculator.ColumnToLayoutWidth(columnWidth);
			SetLayoutWidthCore(sheet, layoutWidth);
		}
		public void SetLayoutWidth(Column column, float layoutWidth) {
			float contentWidth = Math.Min(255f, LayoutToContentWidth(layoutWidth));
			SetContentWidth(column, contentWidth);
		}
		public void SetLayoutWidth(Column column, float layoutWidth, bool shouldRecalculateAnchors, bool hideAllowed) {
			float contentWidth = Math.Min(255f, LayoutToContentWidth(layoutWidth));
			SetContentWidth(column, contentWidth, shouldRecalculateAnchors, hideAllowed);
		}
		public void SetLayoutWidth(Worksheet sheet, float layoutWidth) {
			float contentWidth = Math.Min(255f, LayoutToContentWidth(layoutWidth));
			SetContentWidth(sheet, contentWidth);
		}
		/// <summary>
		/// Core setters assign Width or call SetDefaultColumnWidthCore, while the other setters go
		/// through SetCustomWidth or the DefaultColumnWidth property.
		/// </summary>
		public void SetLayoutWidthCore(Column column, float layoutWidth) {
			float contentWidth = Math.Min(255f, LayoutToContentWidth(layoutWidth));
			SetContentWidthCore(column, contentWidth);
		}
		public void SetLayoutWidthCore(Worksheet sheet, float layoutWidth) {
			float contentWidth = Math.Min(255f, LayoutToContentWidth(layoutWidth));
			SetContentWidthCore(sheet, contentWidth);
		}
		public void SetContentWidth(Column column, float contentWidth) {
			float columnWidth = ContentToColumnWidth(contentWidth);
			column.SetCustomWidth(columnWidth);
		}
		public void SetContentWidth(Column column, float contentWidth, bool hideAllowed) {
			float columnWidth = ContentToColumnWidth(contentWidth);
			column.SetCustomWidth(columnWidth, hideAllowed);
		}
		void SetContentWidth(Column column, float contentWidth, bool shouldRecalculateAnchors, bool hideAllowed) {
			float columnWidth = ContentToColumnWidth(contentWidth);
			column.SetCustomWidthCore(columnWidth, shouldRecalculateAnchors, hideAllowed);
		}
		public void SetContentWidth(Worksheet sheet, float contentWidth) {
			float columnWidth = ContentToColumnWidth(contentWidth);
			sheet.Properties.FormatProperties.DefaultColumnWidth = columnWidth;
		}
		public void SetContentWidthCore(Column column, float contentWidth) {
			float columnWidth = ContentToColumnWidth(contentWidth);
			column.Width = columnWidth;
		}
		public void SetContentWidthCore(Worksheet sheet, float contentWidth) {
			float columnWidth = ContentToColumnWidth(contentWidth);
			sheet.Properties.FormatProperties.SetDefaultColumnWidthCore(columnWidth);
		}
		#endregion
		private float LayoutToColumnWidth(double layoutWidth) {
			// Truncates, not rounds, to a multiple of 1/256. For example, MaxDigitWidth 7 and
			// layout 64 give 64/7*256 = 2340.57, so 2340/256 = 9.140625.
			return (float)((int)((layoutWidth / ViewCalculator.MaxDigitWidth) * 256) / 256d);
		}
		/// <summary>
		/// With MaxDigitWidth 7 and BorderSize 1, the gaps are 2+1+2 = 5, and layout 64 gives
		/// (64-5)/7 = 8.43. A width too narrow to hold one digit after the gaps is divided by
		/// (digit width + gaps) instead, so it scales linearly below 1: layout 6 gives 6/12 = 0.5.
		/// </summary>
		public float LayoutToContentWidth(double layoutWidth) {
			float maxDigitWidth = ViewCalculator.MaxDigitWidth;
			int layoutGaps = GetLayoutGaps(maxDigitWidth, ViewUnitManager);
			if (layoutWidth - layoutGaps >= maxDigitWidth)
				layoutWidth -= layoutGaps;
			else
				maxDigitWidth += layoutGaps;
			return (float)((int)((layoutWidth / maxDigitWidth) * 100 + 0.5) / 100d);
		}
		/// <summary>
		/// Inverse of LayoutToContentWidth, using the same branch at 1. For example, 8.43*7+5 =
		/// 64.01 rounds to layout 64, giving column width 9.140625.
		/// </summary>
		public float ContentToColumnWidth(float contentWidth) {
			float maxDigitWidth = ViewCalculator.MaxDigitWidth;
			double layoutWidth;
			if (contentWidth >= 1)
				layoutWidth = contentWidth * maxDigitWidth + GetLayoutGaps(maxDigitWidth, ViewUnitManager);
			else
				layoutWidth = contentWidth * (maxDigitWidth + GetLayoutGaps(maxDigitWidth, ViewUnitManager));
			return LayoutToColumnWidth((int)(layoutWidth + 0.5));
		}
		/// <summary>
		/// Sums layout widths over columns from..to after clamping to the sheet. Each existing
		/// column adds its overlap count times its width, and uncovered columns use the sheet
		/// default. For example, for 2..9 with a column spanning 0..4, the overlap is 4-2+1 = 3, so
		/// 5 columns remain at the default. The break expects existing columns in ascending index
		/// order. Widths come from the workbook's layout unit manager, not the view's.
		/// </summary>
		public int GetLayoutWidth(Worksheet sheet, int from, int to) {
			from = Math.Max(from, 0);
			to = Math.Min(to, sheet.MaxColumnCount - 1);
			int remainingCount = to - from + 1;
			int result = 0;
			IEnumerable<Column> columns = sheet.Columns.GetExistingColumns();
			foreach (Column column in columns) {
				if (column.EndIndex < from)
					continue;
				if (column.StartIndex > to)
					break;
				int columnCount = Math.Min(to, column.EndIndex) - Math.Max(from, column.StartIndex) + 1;
				result += columnCount * sheet.Workbook.LayoutUnitManager.ColumnWidthCalculator.GetLayoutWidth(sheet, column.StartIndex);
				remainingCount -= columnCount;
			}
			result += remainingCount * sheet.Workbook.LayoutUnitManager.ColumnWidthCalculator.GetLayoutWidth(sheet);
			return result;
		}
		public int GetLayoutGaps(FontInfo fontInfo, ILayoutUnitManager unitManager) {
			return GetLayoutGaps(fontInfo.MaxDigitWidth, unitManager);
		}
		/// <summary>
		/// The total gap is two side gaps of ceil(digit width / 4) each, plus the unit manager's
		/// border size.
		/// </summary>
		public int GetLayoutGaps(float maxDigitWidth, ILayoutUnitManager unitManager) {
			return GetLayoutGapWithBorder(maxDigitWidth, unitManager) + GetLayoutGap(maxDigitWidth);
		}
		public int GetLayoutGapWithBorder(FontInfo fontInfo, ILayoutUnitManager unitManager) {
			return GetLayoutGapWithBorder(fontInfo.MaxDigitWidth, unitManager);
		}
		public int GetLayoutGapWithBorder(float maxDigitWidth, ILayoutUnitManager unitManager) {
			return GetLayoutGap(maxDigitWidth) + unitManager.BorderSize;
		}
		public int GetLayoutGap(FontInfo fontInfo) {
			return GetLayoutGap(fontInfo.MaxDigitWidth);
		}
		public int GetLayoutGap(float maxDigitWidth) {
			return (int)Math.Ceiling(maxDigitWidth / 4d);
		}
		/// <summary>
		/// Adds one more side gap on top of GetLayoutGaps.
		/// </summary>
		public int GetFullLayoutGapsForWrapText(FontInfo fontInfo, ILayoutUnitManager unitManager) {
			return GetLayoutGaps(fontInfo, unitManager) + GetLayoutGap(fontInfo);
		}
		/// <summary>
		/// With digit width 7 and gaps of 5, ContentToColumnWidth(1) is layout 12, or 1.7109375, so
		/// the result is 0.5/(7*1.7109375), about 0.0418.
		/// </summary>
		public float GetMinColumnWidthToBeUnhidden() {
			float contentWidth = ContentToColumnWidth(1);
			return 0.5f / (ViewCalculator.MaxDigitWidth * contentWidth);
		}
		/// <summary>
		/// The column width of a single layout unit.
		/// </summary>
		public float GetMinVisibleColumnWidth() {
			return LayoutToColumnWidth(1);
		}
		public void Clear() {
		}
		public void RecalculateWidth() {
			DocumentModel.Sheets.ForEach(RecalculateWidth);
		}
		void RecalculateWidth(Worksheet sheet) {
		}
		/// <summary>
		/// Does nothing unless the option value differs from the old one. The update batch and
		/// empty history keep the width rewrites out of undo, and finally restores both even if a
		/// sheet throws.
		/// </summary>
		internal void ChangeGaps(bool oldEnhancedColumnWidth) {
			if (oldEnhancedColumnWidth == DocumentModel.CompatibilityOptions.EnhancedColumnWidth)
				return;
			DocumentModel.BeginUpdate();
			DocumentModel.SwitchToEmptyHistory(true);
			try {
				DocumentModel.Sheets.ForEach(ChangeGaps);
			}
			finally {
				DocumentModel.SwitchToNormalHistory(true);
				DocumentModel.EndUpdate();
			}
		}
		/// <summary>
		/// With EnhancedColumnWidth off, each stored width is replaced by the content width
		/// computed from it. With it on, the stored value is read as a content width and converted
		/// back. A default width of 0 and columns without custom width are left untouched.
		/// </summary>
		void ChangeGaps(Worksheet sheet) {
			bool compactWidth = !DocumentModel.CompatibilityOptions.EnhancedColumnWidth;
			if (sheet.Properties.FormatProperties.DefaultColumnWidth != 0) {
				if (compactWidth)
					sheet.Properties.FormatProperties.DefaultColumnWidth = DocumentModel.ColumnWidthCalculator.GetContentWidth(sheet);
				else
					DocumentModel.ColumnWidthCalculator.SetContentWidth(sheet, sheet.Properties.FormatProperties.DefaultColumnWidth);
			}
			IEnumerable<Column> columns = sheet.Columns.GetExistingColumns();
			foreach (Column column in columns)
				if (column.IsCustomWidth) {
					if (compactWidth)
						column.Width = DocumentModel.ColumnWidthCalculator.GetContentWidth((IColumnRange)column);
					else
						DocumentModel.ColumnWidthCalculator.SetContentWidth(column, column.Width);
				}
		}
	}
	#endregion
}
