/*
 * Computes worksheet row heights in layout units from explicit heights, sheet defaults, column and
 * row styles, and measured cell content, and exposes them as rounded ints or floats. Requests go
 * through CalculateRowHeight, which caches a rounded value on the Row, or through
 * CalculateDefaultRowHeightF, which caches on the Worksheet. Both reach CalculateRowMaxCellHeight
 * or CalculateDefaultMaxRowHeight, which pick the tallest cell, column or font height and add
 * bottom-border padding. The instance keeps its own caches: the Normal-style row height, the
 * maximum row height per layout unit, and font-based heights per font key. ResetCachedValues
 * clears the first two when units or styles change.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using CYMENEX.Data.Utils;
using CYMENEX.Export.Xl;
using CYMENEX.Office;
using CYMENEX.Office.Drawing;
using CYMENEX.Office.Utils;
using CYMENEX.SyvoRia.Commands;
using CYMENEX.SyvoRia.Layout.Utils;
using CYMENEX.SyvoRia.Model;
using CYMENEX.SyvoRia.Services;
using CYMENEX.SyvoRia.TileLayout;
using CYMENEX.SyvoRia.Utils;
using CYMENEX.SyvoRia.Utils.Params;
using Size = System.Drawing.Size;
namespace CYMENEX.SyvoRia.Layout.Engine {
	#region RowsDimensionCalculatorBase
	public abstract class RowsDimensionCalculatorBase {
		#region Fields
		/// <summary>
		/// Row height in pixels for the workbook Normal style font, computed lazily by
		/// GetCachedDefaultNormalRowHeight and cleared by ResetCachedValues.
		/// </summary>
		int? cachedDefaultNormalRowHeight;
		const int topAndBottomGridlinePixels = 2;
		/// <summary>
		/// Font-derived heights in pixels keyed by name, size and style flags; filled by
		/// GetCachedRowHeightByFontPixels and not cleared by ResetCachedValues.
		/// </summary>
		readonly Dictionary<FontInfoKey, RowHeightInfo> cachedRowHeightByFontPixelsTable = new Dictionary<FontInfoKey, RowHeightInfo>();
		/// <summary>
		/// Upper bound for any row height, one entry per layout unit, because the same twips limit
		/// converts to different values in each unit.
		/// </summary>
		readonly Dictionary<DocumentLayoutUnit, int> cachedMaxRowHeight = new Dictionary<DocumentLayoutUnit, int>();
		#endregion
		/// <summary>
		/// Extra pixels reserved per wrapped line by CorrectCellHeight, converted with the vertical
		/// screen DPI.
		/// </summary>
		public int MultilineTextPaddingInPixels { get; set; } = 1;

	#region CalculateRowHeight methods
	/// <summary>
	/// Returns the row's cached height when valid; otherwise computes, rounds and stores it on the
	/// row. The unit check runs before anything is stored so the row cache never holds a value in
	/// the wrong layout unit. Math.Round rounds halves to even, so 20.5 gives 20 and 21.5 gives 22.
	/// </summary>
	public virtual int CalculateRowHeight(Worksheet sheet, Row row) {
			if (row.HasValidCachedHeight)
				return row.CachedHeight;
			if (!sheet.Workbook.ValidRowHeightCalculationLayoutUnit())
				throw new InvalidOperationException("Cached value will be calculated in wrong units.");
			int rowHeight = (int)Math.Round(CalculateRowHeightCore(sheet, row));
			row.CachedHeight = rowHeight;
			return rowHeight;
		}
		/// <summary>
		/// Hidden rows report 0. Indices with no Row object get the sheet default height, so sparse
		/// sheets need no row instances.
		/// </summary>
		public int CalculateRowHeight(Worksheet sheet, int rowIndex) {
			if (!sheet.IsRowVisible(rowIndex))
				return 0;
			Row row = sheet.Rows.TryGetRow(rowIndex);
			if (row == null)
				return CalculateDefaultRowHeight(sheet);
			return CalculateRowHeight(sheet, row);
		}
		/// <summary>
		/// Unlike the overload above, this one skips the visibility check and uses the caller's
		/// default for absent rows, which lets callers pass a precomputed default in loops.
		/// </summary>
		public int CalculateRowHeight(Worksheet sheet, int rowIndex, int defaultRowHeight) {
			Row row = sheet.Rows.TryGetRow(rowIndex);
			if (row == null)
				return defaultRowHeight;
			return CalculateRowHeight(sheet, row);
		}
		/// <summary>
		/// Unrounded variant that bypasses the per-row cache. It neither reads nor writes
		/// row.CachedHeight.
		/// </summary>
		public virtual float CalculateRowHeightF(Worksheet sheet, int rowIndex) {
			if (!sheet.IsRowVisible(rowIndex))
				return 0f;
			Row row = sheet.Rows.TryGetRow(rowIndex);
			if (row == null)
				return CalculateDefaultRowHeightF(sheet);
			return CalculateRowHeightCore(sheet, row);
		}
		/// <summary>
		/// Precedence: an explicit row height wins. Next comes a sheet-wide custom default, used
		/// only when it is positive and the row has no height of its own. Otherwise the height is
		/// measured from the content.
		/// </summary>
		protected float CalculateRowHeightCore(Worksheet sheet, Row row) {
			if (row.IsCustomHeight)
				return MeasureCellHeight(sheet, row.Height);
			SheetFormatProperties sheetFormat = sheet.Properties.FormatProperties;
			if (sheetFormat.IsCustomHeight && sheetFormat.DefaultRowHeight > 0 && row.Height == 0f)
				return MeasureCellHeight(sheet, sheetFormat.DefaultRowHeight);
			return CalculateRowMaxCellHeight(row);
		}
		/// <summary>
		/// On first computation, every sheet's accumulated offset default row height is reset,
		/// because offsets built earlier used a default that may differ from the new value.
		/// </summary>
		protected int GetCachedDefaultNormalRowHeight(DocumentModel workbook) {
			if (!cachedDefaultNormalRowHeight.HasValue) {
				cachedDefaultNormalRowHeight = RowHeightByFontPixels(workbook, workbook.StyleSheet.CellStyles.Normal.FormatInfo.FontInfo);
				foreach (Worksheet sheet in workbook.Sheets)
					sheet.AccumulatedOffset.ResetDefaultRowHeight();
			}
			return cachedDefaultNormalRowHeight.Value;
		}
		/// <summary>
		/// Converts the twips cap to layout units and back. If rounding makes the result exceed the
		/// cap, one unit is taken off so the limit is never overshot, then the value is stored per
		/// layout unit.
		/// </summary>
		private int GetCachedMaxRowHeight(DocumentModel documentModel) {
			const int maxRowHeightInTwips = 8190;
			if (!cachedMaxRowHeight.TryGetValue(documentModel.LayoutUnit, out int result)) {
				result = documentModel.ToDocumentLayoutUnitConverter.ToLayoutUnits(documentModel.UnitConverter.TwipsToModelUnits(maxRowHeightInTwips));
				int twipsEquivalent = documentModel.UnitConverter.ModelUnitsToTwips(documentModel.ToDocumentLayoutUnitConverter.ToModelUnits(result));
				if (twipsEquivalent > maxRowHeightInTwips)
					result--;
				cachedMaxRowHeight.Add(documentModel.LayoutUnit, result);
			}
			return result;
		}
		/// <summary>
		/// Must be called when the layout unit or Normal style changes. The font-keyed table is
		/// left as is.
		/// </summary>
		public void ResetCachedValues() {
			cachedDefaultNormalRowHeight = null;
			cachedMaxRowHeight.Clear();
		}
		#region CalculateRowHeightByRow
		/// <summary>
		/// Converts a height in model units to layout units. Derived classes may override this to
		/// change how explicit heights are scaled.
		/// </summary>
		protected virtual float MeasureCellHeight(Worksheet sheet, float heightInModelUnits) {
			return sheet.Workbook.ToDocumentLayoutUnitConverter.ToLayoutUnits(heightInModelUnits);
		}
		#region CalculateRowHeightByNoCustomeRow
		/// <summary>
		/// Takes the tallest cell on the row, then adds the largest bottom-border padding found on
		/// any cell or on the row. The sweep assumes cells arrive in ascending column order,
		/// because it walks the merged ranges sorted by left column alongside them. Cells inside a
		/// single-row merge are measured once, through the host cell, over the whole range. Cells
		/// inside taller merges are not measured at all. Cells outside merges are measured alone.
		/// </summary>
		public virtual float CalculateRowMaxCellHeight(Row row) {
			DocumentModel documentModel = row.DocumentModel;
			float maxDigitWidth = documentModel.MaxDigitWidth;
			float maxDigitWidthInPixels = documentModel.MaxDigitWidthInPixels;
			MergedCellCollection mergedCells = row.Sheet.MergedCells;
			List<CellRange> ranges = mergedCells.GetMergedCellRangesIntersectsRange(row.GetCellIntervalRange());
			ranges.Sort(new CellRangeLeftSortComparer());
			float result = 0;
			float paddingFromBorder = 0;
			CellRange currentRange = null;
			int rangesIndex = 0;
			foreach (Cell cell in row.Cells) {
				// Leaving the current merged range moves to the next candidate range.
				if (currentRange != null && cell.ColumnIndex > currentRange.RightColumnIndex) {
					currentRange = null;
					rangesIndex++;
				}
				// Skips ranges that end left of this cell so they cannot capture it.
				while (currentRange == null && rangesIndex < ranges.Count && cell.ColumnIndex > ranges[rangesIndex].RightColumnIndex)
					rangesIndex++;
				if (currentRange == null && rangesIndex < ranges.Count) {
					CellRange range = ranges[rangesIndex];
					if (cell.ColumnIndex >= range.LeftColumnIndex && cell.ColumnIndex <= range.RightColumnIndex)
						currentRange = range;
				}
				if (currentRange != null) {
					// Passing -int.MaxValue as the current height means the rotated-text clamp,
					// which needs a positive limit, never applies on this path.
					if (currentRange.Height == 1 && mergedCells.IsHostMergedCell(cell, currentRange))
						result = Math.Max(result, CalculateCellHeightF(cell, -int.MaxValue, maxDigitWidth, maxDigitWidthInPixels, currentRange));
				}
				else
					result = Math.Max(result, CalculateCellHeightF(cell, -int.MaxValue, maxDigitWidth, maxDigitWidthInPixels, null));
				// Border padding counts for every cell, including cells whose height was skipped
				// as part of a merge.
				paddingFromBorder = Math.Max(paddingFromBorder, GetPaddingInLayoutUnitsF(documentModel, cell.ActualBorder.BottomLineStyle));
			}
			paddingFromBorder = Math.Max(paddingFromBorder, GetPaddingInLayoutUnitsF(documentModel, row.ActualBorder.BottomLineStyle));
			// The font floor for the row comes from the row's own font when it differs from the
			// default format font. Otherwise it comes from a non-Normal row style, or from a
			// custom built-in style when the sheet height is custom. In all other cases the sheet
			// default row height is used.
			if (row.ApplyFont && !Equals(row.Info.FontIndex, documentModel.StyleSheet.DefaultCellFormat.FontIndex))
				return CalculateRowMaxCellHeightFromFont(documentModel, row.Info.FontInfo, result, paddingFromBorder);
			CellStyleBase rowStyle = row.Style;
			BuiltInCellStyle builtInCellStyle = rowStyle as BuiltInCellStyle;
			bool isCustomSheetHeight = row.Sheet.Properties.FormatProperties.IsCustomHeight;
			if (!ReferenceEquals(rowStyle, documentModel.StyleSheet.CellStyles.Normal) || (builtInCellStyle != null && builtInCellStyle.CustomBuiltIn && isCustomSheetHeight))
				return CalculateRowMaxCellHeightFromFont(documentModel, rowStyle.FormatInfo.FontInfo, result, paddingFromBorder);
			return CalculateRowMaxFromDefaultRowHeightF(row, result, paddingFromBorder);
		}
		/// <summary>
		/// Returns max(content, font height) + padding, capped by the per-unit maximum. For
		/// example, content 15, font 20 and padding 1 give 21.
		/// </summary>
		private float CalculateRowMaxCellHeightFromFont(DocumentModel workbook, RunFontInfo runFontInfo, float result, float paddingFromBorder) {
			int rowHeightByFontF = RowHeightByFontPixels(workbook, runFontInfo);
			float fontHeight = workbook.LayoutUnitConverter.PixelsToLayoutUnitsF(rowHeightByFontF);
			return Math.Min(GetCachedMaxRowHeight(workbook), Math.Max(result, fontHeight) + paddingFromBorder);
		}
		/// <summary>
		/// Uses the sheet's cached default height as the floor, computing and caching it first if
		/// needed. The row's own border padding is added rather than the cached default padding.
		/// </summary>
		private float CalculateRowMaxFromDefaultRowHeightF(Row row, float result, float paddingFromBorder) {
			 Worksheet sheet = row.Sheet;
			DocumentModel documentModel = sheet.Workbook;
			float defaultHeightF, fontHeight;
			if (!sheet.TryGetCachedDefaultRowHeight(out defaultHeightF, out fontHeight))  {
				CalculateAndCacheDefaultRowHeight(sheet, out defaultHeightF, out fontHeight);
			}
			return Math.Min(GetCachedMaxRowHeight(documentModel), Math.Max(result, defaultHeightF) + paddingFromBorder);
		}
		int RowHeightByFontPixels(DocumentModel workbook, RunFontInfo runFontInfo) {
			return RowHeightByFontPixelsCore(workbook, runFontInfo).RowHeight;
		}
		/// <summary>
		/// Cross-platform fonts derive the height from their line spacing without using the cache.
		/// Other fonts are keyed by their attributes and looked up in, or added to,
		/// cachedRowHeightByFontPixelsTable.
		/// </summary>
		RowHeightInfo RowHeightByFontPixelsCore(DocumentModel workbook, RunFontInfo runFontInfo) {
			FontInfo fontInfo = runFontInfo.GetFontInfo(workbook);
			CrossPlatformFontInfo crossPlatformFontInfo = fontInfo as CrossPlatformFontInfo;
			if (crossPlatformFontInfo != null)
				return GetRowHeightInfoFromLineSpacing(workbook, crossPlatformFontInfo.LineSpacing);
			FontInfoKey key = new FontInfoKey(runFontInfo.Name, runFontInfo.Size, runFontInfo.Bold, runFontInfo.Italic, runFontInfo.StrikeThrough, runFontInfo.Underline, runFontInfo.Script);
			return GetCachedRowHeightByFontPixels(workbook, key);
		}
		#endregion
		#endregion
		#region CalculateDefaultRowHeight methods
		/// <summary>
		/// Rounds half to even, matching CalculateRowHeight.
		/// </summary>
		public virtual int CalculateDefaultRowHeight(Worksheet sheet) {
			return (int)Math.Round(CalculateDefaultRowHeightF(sheet));
		}
		public float CalculateDefaultRowHeightInPoints(Worksheet sheet) {
			return sheet.Workbook.LayoutUnitConverter.LayoutUnitsToPointsF(CalculateDefaultRowHeightF(sheet));
		}
		/// <summary>
		/// The sheet caches the default height with padding included. On a miss, the same unit
		/// check as CalculateRowHeight protects the cache.
		/// </summary>
		public virtual float CalculateDefaultRowHeightF(Worksheet sheet) {
			if (!sheet.TryGetCachedDefaultRowHeightWithPadding(out float result)) {
				if (!sheet.Workbook.ValidRowHeightCalculationLayoutUnit())
					throw new InvalidOperationException("Cached value will be calculated in wrong units.");
				CalculateAndCacheDefaultRowHeight(sheet, out result, out float padding);
				result += padding;
			}
			return result;
		}
		[SuppressMessage("Microsoft.Design", "CA1021")]
		protected void CalculateAndCacheDefaultRowHeight(Worksheet sheet, out float defaultRowHeight, out float paddingInLayoutUnitsF) {
			paddingInLayoutUnitsF = 0f;
			SheetFormatProperties sheetFormat = sheet.Properties.FormatProperties;
			if (sheetFormat.DefaultRowHeight > 0)
				defaultRowHeight = MeasureCellHeight(sheet, sheetFormat.DefaultRowHeight);
			else
				CalculateDefaultMaxRowHeight(sheet, out defaultRowHeight, out paddingInLayoutUnitsF);
			sheet.SetCachedDefaultRowHeight(defaultRowHeight, paddingInLayoutUnitsF);
		}
		/// <summary>
		/// With no column definitions, the Normal font height and Normal bottom-border padding
		/// apply. Otherwise each column contributes the height of its own font, or of its style's
		/// font when the style is not Normal, plus its border padding. The Normal values are
		/// included only when some columns lack a definition. For example, columns covering 0-2 and
		/// 5-7 leave a gap at 3, so the Normal height is also considered.
		/// </summary>
		private void CalculateDefaultMaxRowHeight(Worksheet sheet, out float maxRowHeight, out float maxPadding) {
			DocumentModel documentModel = sheet.Workbook;
			float fontHeight = GetRowHeightInLayoutUnitsF(documentModel, GetCachedDefaultNormalRowHeight(documentModel));
			float padding = GetPaddingInLayoutUnitsF(documentModel, documentModel.StyleSheet.CellStyles.Normal.FormatInfo.BorderInfo.BottomLineStyle);
			ColumnCollection columns = sheet.Columns;
			if (columns.Count <= 0) {
				maxRowHeight = fontHeight;
				maxPadding = padding;
				return;
			}
			maxRowHeight = 0f;
			maxPadding = 0f;
			int count = columns.Count;
			List<Column> innerList = columns.InnerList;
			int columnNext = 0;
			// Columns after the last defined one count as unused, and so do gaps between
			// definitions found in the loop below. Gap detection stops once one is found.
			bool unusedColumns = innerList[count - 1].EndIndex < columns.Sheet.MaxColumnCount - 1;
			for (int i = 0; i < count; i++) {
				Column column = innerList[i];
				if (!unusedColumns)
					if (column.StartIndex > columnNext)
						unusedColumns = true;
					else columnNext = column.EndIndex + 1;
				maxPadding = Math.Max(maxPadding, GetPaddingInLayoutUnitsF(documentModel, column.ActualBorder.BottomLineStyle));
				float currentHeight = fontHeight;
				if (column.ApplyFont)
					currentHeight = GetRowHeightInLayoutUnitsF(documentModel, RowHeightByFontPixels(documentModel, column.FormatInfo.FontInfo));
				else
					if (!ReferenceEquals(column.Style, documentModel.StyleSheet.CellStyles.Normal))
						currentHeight = GetRowHeightInLayoutUnitsF(documentModel, RowHeightByFontPixels(documentModel, column.Style.FormatInfo.FontInfo));
				maxRowHeight = Math.Max(maxRowHeight, currentHeight);
			}
			if (unusedColumns) {
				maxRowHeight = Math.Max(maxRowHeight, fontHeight);
				maxPadding = Math.Max(maxPadding, padding);
			}
		}
		#endregion
		/// <summary>
		/// Header height is the Normal font row height plus the Normal style bottom-border padding,
		/// rounded half to even.
		/// </summary>
		public virtual int CalculateHeaderHeight(Worksheet sheet) {
			DocumentModel documentModel = sheet.Workbook;
			float fontHeight = GetRowHeightInLayoutUnitsF(documentModel, GetCachedDefaultNormalRowHeight(documentModel));
			float padding = GetPaddingInLayoutUnitsF(documentModel, documentModel.StyleSheet.CellStyles.Normal.FormatInfo.BorderInfo.BottomLineStyle);
			return (int)Math.Round(fontHeight + padding);
		}
		#endregion
		#region Utils
		/// <summary>
		/// Empty text with one line of height gets a single line of padding and no trailing-newline
		/// reserve.
		/// </summary>
		public int CalculateTextHeight(FontInfo fontInfo, DocumentModel documentModel) {
			int lineSpacing = fontInfo.LineSpacing;
			return CorrectCellHeight(string.Empty, new Size(0, lineSpacing), lineSpacing, documentModel).Height;
		}
		/// <summary>
		/// Rotated text is handled first, with rich text measured at unlimited width. Wrapped text
		/// is measured as multiline, unless values are suppressed for formula cells. For merged
		/// ranges this happens only when AutoFitMergedCellRowHeight is set. Unwrapped rich text
		/// uses its tallest runs, and anything else uses the height for the cell's font key.
		/// </summary>
		private float CalculateCellHeightF(Cell cell, float currentHeightInLayoutUnits, float maxDigitWidthInLayouts, float maxDigitWidthInPixels, CellRange mergedRange) {
			FontInfo cellFontInfo = cell.ActualFont.GetFontInfo();
			DocumentModel documentModel = cell.Worksheet.Workbook;
			XlHorizontalAlignment horizontalAlignment = cell.ActualAlignment.Horizontal;
			// The legacy engine uses the raw wrap flag. Otherwise CellAlignmentInfo.IsWrapText
			// also takes the horizontal alignment into account.
			bool wrapText = documentModel.CompatibilityOptions.EnableLegacyLayoutEngine ? cell.ActualAlignment.WrapText : CellAlignmentInfo.IsWrapText(cell.ActualAlignment.WrapText, horizontalAlignment);
			if (RotatedTextUtils.IsRotated(cellFontInfo.TextRotation)) {
				if (cell.HasRichTextContent)
					return CalculateRotatedRichTextHeight(cell, cellFontInfo, int.MaxValue, wrapText);
				return CalculateRotatedTextCellHeight(cellFontInfo, currentHeightInLayoutUnits, cell, wrapText);
			}
			if (!(documentModel.SuppressCellValueAssignment && cell.HasFormula) && wrapText && (mergedRange == null || documentModel.CellOptions.AutoFitMergedCellRowHeight))
				return CalculateMultilineCellHeight(cellFontInfo, cell, maxDigitWidthInLayouts, maxDigitWidthInPixels, mergedRange, horizontalAlignment);
			if (cell.HasRichTextContent)
				return CalculateRichTextContentHeightF(cell, cellFontInfo);
			int rowHeight = RowHeightByFontPixels(documentModel, cellFontInfo, cell.FontKey).RowHeight;
			return documentModel.LayoutUnitConverter.PixelsToLayoutUnitsF(rowHeight);
		}
		/// <summary>
		/// Removes indent from the available width. With width 100 and indent 10, Left and Right
		/// give 90, Distributed gives 80 because it indents both sides, and other alignments keep
		/// 100.
		/// </summary>
		int ApplyIndent(int width, int indent, XlHorizontalAlignment horizontalAlignment) {
			switch (horizontalAlignment) {
				case XlHorizontalAlignment.Left:
				case XlHorizontalAlignment.Right:
					return width - indent;
				case XlHorizontalAlignment.Distributed:
					return width - 2 * indent;
				default:
					return width;
			}
		}
		/// <summary>
		/// Combines the largest em height with the largest part above the em height across runs.
		/// For example, runs (row 20, em 16) and (row 24, em 14) give 16 + max(4, 10) = 26 pixels,
		/// which is taller than either run alone.
		/// </summary>
		float CalculateRichTextContentHeightF(Cell cell, FontInfo cellFontInfo) {
			DocumentModel documentModel = cell.Worksheet.Workbook;
			FormattedStringItem value = (FormattedStringItem)documentModel.SharedStringTable[cell.Value.SharedStringIndexValue];
			int emHeight = 0, rowHeightAbovebaseline = 0;
			foreach (FormattedStringItemPart part in value.Items) {
				RowHeightInfo rowHeightByFontPixels = part.HasFontProperties ? RowHeightByFontPixelsCore(documentModel, part.Font) : RowHeightByFontPixels(documentModel, cellFontInfo, cell.FontKey);
				emHeight = Math.Max(emHeight, rowHeightByFontPixels.EmHeight);
				rowHeightAbovebaseline = Math.Max(rowHeightAbovebaseline, rowHeightByFontPixels.RowHeight - rowHeightByFontPixels.EmHeight);
			}
			return documentModel.LayoutUnitConverter.PixelsToLayoutUnitsF(emHeight + rowHeightAbovebaseline);
		}
		/// <summary>
		/// Measures formatted rich text wrapped to the given width and returns only the height.
		/// </summary>
		private int CalculateRichTextMultilineHeight(Cell cell, FontInfo fontInfo, int columnWidth) {
			FormattedStringItem value = (FormattedStringItem)cell.DocumentModel.SharedStringTable[cell.Value.SharedStringIndexValue];
			return new CellHeightMeasurer(cell.DocumentModel, cell.FormatInfo.FontInfo, fontInfo, true, 0, cell.Value.IsText, value, cell.DocumentModel.LayoutUnitManager).CalculateCellSize(columnWidth).Height;
		}
		/// <summary>
		/// Measures with wrapping as given, then maps the rotated box back to the horizontal axis
		/// to get the vertical extent.
		/// </summary>
		private int CalculateRotatedRichTextHeight(Cell cell, FontInfo fontInfo, int columnWidth, bool wrapText) {
			FormattedStringItem value = (FormattedStringItem)cell.DocumentModel.SharedStringTable[cell.Value.SharedStringIndexValue];
			Size size = new CellHeightMeasurer(cell.DocumentModel, cell.FormatInfo.FontInfo, fontInfo, wrapText, fontInfo.TextRotation, cell.Value.IsText, value, cell.DocumentModel.LayoutUnitManager).CalculateCellSize(columnWidth);
			size = RotatedTextUtils.ApplyRotationRelativeHorizon(size, fontInfo.TextRotation);
			return size.Height;
		}
		/// <summary>
		/// Same heights as RowHeightByFontPixelsCore, with both values converted from pixels to
		/// integer layout units.
		/// </summary>
		internal RowHeightInfo RowHeightByFontPixelsCoreRichText(DocumentModel documentModel, RunFontInfo font) {
			RowHeightInfo rowHeightByFont = RowHeightByFontPixelsCore(documentModel, font);
			return new RowHeightInfo(documentModel.LayoutUnitConverter.PixelsToLayoutUnits(rowHeightByFont.RowHeight), documentModel.LayoutUnitConverter.PixelsToLayoutUnits(rowHeightByFont.EmHeight));
		}
		private int CalculateMultilineCellHeight(FontInfo fontInfo, Cell cell, float maxDigitWidthInLayouts, float maxDigitWidthInPixels, CellRange mergedRange, XlHorizontalAlignment horizontal) {
			Worksheet worksheet = cell.Worksheet;
			DocumentModel documentModel = worksheet.Workbook;
			// When the cell is not merged and has content, the new layout engine widens it over
			// adjacent center-across-selection cells.
			if (mergedRange == null && !documentModel.CompatibilityOptions.EnableLegacyLayoutEngine && cell.HasContent)
				mergedRange = GetCenterAcrossSelectionRange(cell);
			IColumnWidthCalculationService columnWidthService = documentModel.GetService<IColumnWidthCalculationService>();
			int cellWidth;
			if (mergedRange == null)
				cellWidth = columnWidthService.CalculateColumnWidth(worksheet, cell.ColumnIndex, maxDigitWidthInLayouts, maxDigitWidthInPixels);
			else {
				cellWidth = 0;
				for (int columnIndex = mergedRange.LeftColumnIndex; columnIndex <= mergedRange.RightColumnIndex; columnIndex++)
					cellWidth += columnWidthService.CalculateColumnWidth(worksheet, columnIndex, maxDigitWidthInLayouts, maxDigitWidthInPixels);
			}
			// A zero-width column cannot wrap, so a single line height is returned.
			if (cellWidth <= 0)
				return fontInfo.LineSpacing;
			FontInfo defaultCellFontInfo = documentModel.GetDefaultFontInfo();
			int indent = CellIndentValueBuilder.CreateIndent(documentModel.LayoutUnitConverter, defaultCellFontInfo, Math.Max(0, cell.ActualAlignment.Indent), DisplayTextIndentType.Normal);
			// About 2 pixels at 96 DPI, converted to layout units. Three of these come off the
			// width: two as compensation and one as left padding. For example, with a padding of
			// 2, a width of 100 becomes 94 before the indent is removed. Each step is floored at
			// 0.
			int widthLeftPaddingInPixels = (int)Math.Round(documentModel.LayoutUnitConverter.Pixels96DPIToLayoutUnitsF(2f, documentModel.ScreenDpiX));
			int absoluteCompensation = widthLeftPaddingInPixels * 2;
			cellWidth = Math.Max(0, cellWidth - absoluteCompensation);
			cellWidth = Math.Max(0, cellWidth - widthLeftPaddingInPixels);
			cellWidth = Math.Max(0, ApplyIndent(cellWidth, indent, horizontal));
			if (cell.HasRichTextContent && cellWidth > 0)
				return CalculateRichTextMultilineHeight(cell, fontInfo, cellWidth);
			// The text is formatted at the final width, because number formats can change the
			// displayed text to fit.
			NumberFormatParameters numberFormatArgs = new NumberFormatParameters(new CellFormatStringMeasurer(cell), cellWidth);
			NumberFormatResult result = cell.GetFormatResult(numberFormatArgs);
			string text = result.Text;
			if (string.IsNullOrEmpty(text))
				return fontInfo.LineSpacing;
			// A substitute font may be picked for glyphs the cell font lacks, so measurement uses
			// the font that will actually render.
			if (documentModel.ViewOptions.UseFontSubstitution) {
				SubstituteFontBuilder builder = new SubstituteFontBuilder(documentModel, true);
				fontInfo = builder.SubstituteFont(fontInfo, text);
			}
			CellSizeInfo sizeInfo = CalculateMultilineCellSize(documentModel.FontCache.Measurer, text, fontInfo, cellWidth, documentModel);
			// An empty result means no measurer could handle the font, so one line height is used
			// as the fallback.
			if (sizeInfo.IsEmpty)
				return fontInfo.LineSpacing;
			Size result2 = CorrectCellHeight(text, sizeInfo.Size, sizeInfo.FontHeight, documentModel);
			return result2.Height;
		}
		/// <summary>
		/// Adds one padding per measured line, where lines = size.Height / fontHeight (integer
		/// division). A trailing newline adds room for one more line plus padding. For example,
		/// padding 3, height 60 and font 20 give 3 lines and 9 extra; with "\n" at the end another
		/// 23 is added, for 92 in total.
		/// </summary>
		Size CorrectCellHeight(string text, Size size, int fontHeight, DocumentModel documentModel) {
			int paddingInLayoutUnits = (int)documentModel.LayoutUnitConverter.PixelsToLayoutUnitsF(MultilineTextPaddingInPixels, documentModel.ScreenDpiY);
			int heightReserve = fontHeight == 0 ? 0 : paddingInLayoutUnits * (size.Height / fontHeight);
			if (text.EndsWith("\n"))
				heightReserve += fontHeight + paddingInLayoutUnits;
			return Size.Add(size, new Size(0, heightReserve));
		}
		/// <summary>
		/// Text is formatted at unlimited width. Wrapped text values are measured as multiline
		/// using the font resolved from the cell's font key, and other text is measured as a single
		/// line. The box is then rotated to its vertical extent. When wrapping and given a positive
		/// current height, the result is clamped to that height.
		/// </summary>
		private int CalculateRotatedTextCellHeight(FontInfo fontInfo, float currentHeightInLayoutUnits, Cell cell, bool wrapText) {
			DocumentModel documentModel = cell.Worksheet.Workbook;
			FontInfoMeasurer measurer = documentModel.FontCache.Measurer;
			const int columnWidth = int.MaxValue;
			NumberFormatParameters numberFormatArgs = new NumberFormatParameters(new CellFormatStringMeasurer(cell), columnWidth);
			NumberFormatResult measure = cell.GetFormatResult(numberFormatArgs);
			string text = measure.TextToMeasure;
			if (string.IsNullOrEmpty(text))
				return fontInfo.LineSpacing;
			CellSizeInfo sizeInfo;
			if (wrapText && cell.Value.IsText) {
				FontInfoKey fontKey = cell.FontKey;
				int fontIndex = RunFontInfo.GetFontInfoIndex(documentModel, fontKey.Name, fontKey.Size, fontKey.Bold, fontKey.Italic, fontKey.Script, fontKey.StrikeThrough, fontKey.Underline);
				sizeInfo = CalculateMultilineCellSize(measurer, text, documentModel.FontCache[fontIndex], columnWidth, documentModel);
			}
			else
				sizeInfo = CalculateCellSize(measurer, text, fontInfo, documentModel);
			if (sizeInfo.IsEmpty)
				return fontInfo.LineSpacing;
			Size correctedSize = CorrectCellHeight(text, sizeInfo.Size, sizeInfo.FontHeight, documentModel);
			correctedSize = RotatedTextUtils.ApplyRotationRelativeHorizon(correctedSize, fontInfo.TextRotation);
			if (wrapText && currentHeightInLayoutUnits > 0) {
				if (correctedSize.Height > currentHeightInLayoutUnits)
					correctedSize.Height = (int)currentHeightInLayoutUnits;
			}
			return correctedSize.Height;
		}
		/// <summary>
		/// GDI+ measurers wrap the text to the width. On Windows, a GDI measurer takes its line
		/// height from the graphics object and converts it from points when the page unit is
		/// points. Cross-platform measurers use the font's line spacing. Any other measurer yields
		/// Empty.
		/// </summary>
		private CellSizeInfo CalculateMultilineCellSize(FontInfoMeasurer measurer, string text, FontInfo fontInfo, int width, DocumentModel documentModel) {
			int fontHeight = fontInfo.LineSpacing;
			if (measurer is GdiPlusFontInfoMeasurer plusMeasurer) {
				Size size = plusMeasurer.MeasureMultilineText(text, fontInfo, width);
				if (PlatformHelpers.IsWindows && plusMeasurer is GdiFontInfoMeasurer) {
					fontHeight = CYMENEX.Utils.Text.TextUtils.GetFontHeight(plusMeasurer.MeasureGraphics, fontInfo.Font);
					if (plusMeasurer.MeasureGraphics.PageUnit == System.Drawing.GraphicsUnit.Point)
						fontHeight = documentModel.LayoutUnitConverter.PointsToLayoutUnits(fontHeight);
				}
				return new CellSizeInfo(size, fontHeight);
			}
			CrossPlatformFontInfoMeasurer crossPlatformMeasurer = measurer as CrossPlatformFontInfoMeasurer;
			if (crossPlatformMeasurer != null)
				return new CellSizeInfo(crossPlatformMeasurer.MeasureMultilineText(text, fontInfo, width), fontHeight);
			return CellSizeInfo.Empty;
		}
		/// <summary>
		/// Single-line counterpart of CalculateMultilineCellSize, with the same font-height rules.
		/// </summary>
		private CellSizeInfo CalculateCellSize(FontInfoMeasurer measurer, string text, FontInfo fontInfo, DocumentModel documentModel) {
			int fontHeight = fontInfo.LineSpacing;
			if (measurer is GdiPlusFontInfoMeasurer plusMeasurer) {
				Size size = plusMeasurer.MeasureString(text, fontInfo);
				if (PlatformHelpers.IsWindows && plusMeasurer is GdiFontInfoMeasurer) {
					fontHeight = CYMENEX.Utils.Text.TextUtils.GetFontHeight(plusMeasurer.MeasureGraphics, fontInfo.Font);
					if (plusMeasurer.MeasureGraphics.PageUnit == System.Drawing.GraphicsUnit.Point)
						fontHeight = documentModel.LayoutUnitConverter.PointsToLayoutUnits(fontHeight);
				}
				return new CellSizeInfo(size, fontHeight);
			}
			CrossPlatformFontInfoMeasurer crossPlatformMeasurer = measurer as CrossPlatformFontInfoMeasurer;
			if (crossPlatformMeasurer != null)
				return new CellSizeInfo(crossPlatformMeasurer.MeasureString(text, fontInfo), fontHeight);
			return CellSizeInfo.Empty;
		}
		/// <summary>
		/// Like RowHeightByFontPixelsCore, but takes an already resolved FontInfo and a precomputed
		/// key from the cell.
		/// </summary>
		internal protected RowHeightInfo RowHeightByFontPixels(DocumentModel workbook, FontInfo fontInfo, FontInfoKey fontKey) {
			CrossPlatformFontInfo crossPlatformFontInfo = fontInfo as CrossPlatformFontInfo;
			if (crossPlatformFontInfo != null)
				return GetRowHeightInfoFromLineSpacing(workbook, crossPlatformFontInfo.LineSpacing);
			return GetCachedRowHeightByFontPixels(workbook, fontKey);
		}
		/// <summary>
		/// Converts the line spacing to pixels and adds 2. For example, a line spacing of 18 pixels
		/// gives a row height of 20.
		/// </summary>
		RowHeightInfo GetRowHeightInfoFromLineSpacing(DocumentModel workbook, int lineSpacing) {
			const int additionalHeightInPixels = 2;
			int normalHeightInPixels = workbook.LayoutUnitConverter.LayoutUnitsToPixels(lineSpacing) + additionalHeightInPixels;
			return new RowHeightInfo(normalHeightInPixels);
		}
		RowHeightInfo GetCachedRowHeightByFontPixels(DocumentModel documentModel, FontInfoKey fontKey) {
			if (cachedRowHeightByFontPixelsTable.TryGetValue(fontKey, out RowHeightInfo result))
				return result;
			result = GetRowHeightInfoFromFontKey(documentModel, fontKey);
			cachedRowHeightByFontPixelsTable.Add(fontKey, result);
			return result;
		}
		/// <summary>
		/// Unless the font cache is Combined or PartialGdiPlus, the font size itself becomes the
		/// row height, capped at 2047. Otherwise GDI metrics are computed at the vertical screen
		/// DPI.
		/// </summary>
		RowHeightInfo GetRowHeightInfoFromFontKey(DocumentModel documentModel, FontInfoKey fontKey) {
			if (documentModel.FontCache.FontCacheType != FontCacheType.Combined && documentModel.FontCache.FontCacheType != FontCacheType.PartialGdiPlus)
				return new RowHeightInfo((int)Math.Min(2047, fontKey.Size));
			return GDIHeightCalculator.GetRowHeightByFont(fontKey.Name, fontKey.Size, fontKey.Italic, fontKey.Bold, fontKey.StrikeThrough, fontKey.Underline, fontKey.Script,
				(int)documentModel.ScreenDpiY);
		}
		protected float GetRowHeightInLayoutUnitsF(DocumentModel documentModel, int rowHeightInPixels) {
			return documentModel.LayoutUnitConverter.PixelsToLayoutUnitsF(rowHeightInPixels, documentModel.ScreenDpiY);
		}
		/// <summary>
		/// Thickness in pixels for the bottom line style, gridlines included, converted using the
		/// horizontal DPI.
		/// </summary>
		protected float GetPaddingInLayoutUnitsF(DocumentModel documentModel, XlBorderLineStyle bottomLineStyle) {
			int padding = BorderInfo.LinePixelThicknessWithGridlinesTable[bottomLineStyle];
			return documentModel.LayoutUnitConverter.PixelsToLayoutUnitsF(padding, documentModel.ScreenDpiX);
		}
		/// <summary>
		/// Extends right over consecutive existing cells that are CenterContinuous and empty. It
		/// stops at a missing column, a different alignment or any content. For example, a cell at
		/// column 2 followed by empty CenterContinuous cells at 3 and 4, then a left-aligned cell
		/// at 5, gives columns 2-4. It returns null for the last column or when nothing qualifies.
		/// </summary>
		CellRange GetCenterAcrossSelectionRange(Cell cell) {
			Row row = cell.Worksheet.Rows[cell.RowIndex];
			int elementsCount = 0;
			int index = cell.ColumnIndex;
			if (index == IndicesChecker.MaxColumnIndex)
				return null;
			foreach (Cell item in row.Cells.GetExistingCells(cell.ColumnIndex + 1, IndicesChecker.MaxColumnIndex, false)) {
				if (item.ColumnIndex > index + 1)
					break;
				if (item.ActualAlignment.Horizontal != XlHorizontalAlignment.CenterContinuous)
					break;
				if (item.HasContent)
					break;
				elementsCount++;
				index = item.ColumnIndex;
			}
			if (elementsCount == 0)
				return null;
			return new CellRange(cell.Worksheet, cell.ColumnIndex, cell.RowIndex, cell.ColumnIndex + elementsCount, cell.RowIndex);
		}
		/// <summary>
		/// Measured text size together with the line height used for padding.
		/// </summary>
		struct CellSizeInfo {
			/// <summary>
			/// Uses a font height of -1 so IsEmpty can tell it apart from a real zero-size
			/// measurement, which has a non-negative line height.
			/// </summary>
			public static CellSizeInfo Empty = new CellSizeInfo(Size.Empty, -1);
			#region Fields
			Size size;
			int fontHeight;
			#endregion
			public CellSizeInfo(Size size, int fontHeight) {
				this.size = size;
				this.fontHeight = fontHeight;
			}
			#region Properties
			public Size Size { get { return size; } }
			public int FontHeight { get { return fontHeight; } }
			public bool IsEmpty { get { return size.IsEmpty && fontHeight == -1; } }
			#endregion
		}
		#endregion
	}
	#endregion
}
