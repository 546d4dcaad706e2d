/*
 * Computes row heights in model units for single rows and for sheet defaults. It merges, through
 * ModelRowHeight.Merge, the height and top and bottom border styles of every cell, column format
 * or fallback style that a row spans. Font heights are measured in layout units by the view layout
 * unit manager, converted with LayoutToModel and cached per font key until Clear. Wrapped or
 * rotated text is measured with CellHeightMeasurer against a width taken from column widths. A
 * negative Row.Height keeps a computed height as a cached value, which GetCachedHeight reads back
 * by taking its absolute value.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using CYMENEX.Office.Drawing;
using CYMENEX.Office.Utils;
using CYMENEX.SyvoRia.Layout;
using CYMENEX.SyvoRia.Layout.Engine;
using CYMENEX.SyvoRia.Model;
using CYMENEX.SyvoRia.Utils;
using CYMENEX.Export.Xl;
using CYMENEX.Spreadsheet;
using CYMENEX.SyvoRia.TileLayout.View;

namespace CYMENEX.SyvoRia.TileLayout {
	public class ModelRowHeightCalculator {
		/// <summary>
		/// Zero marks a height as not calculated: GetRowHeightF(Row) recalculates any non-custom
		/// height that is not positive, and the non-enhanced recalculation paths write this value.
		/// </summary>
		public const int DefaultRowHeight = 0;
		/// <summary>
		/// MeasureText adds one extra layout unit of height to non-text values rotated by 1 to 16
		/// degrees whose digits do not fit the rotated width.
		/// </summary>
		const int LastSmallAngle = 16;
		/// <summary>
		/// Values are already in model units. Both CalculateFontHeight overloads read and fill this
		/// cache, so an entry stored by one is returned by the other for the same key.
		/// </summary>
		readonly Dictionary<IFontInfoKey, RowHeightInfo> cachedRowHeight = new Dictionary<IFontInfoKey, RowHeightInfo>();
		public ModelRowHeightCalculator(DocumentModel documentModel) {
			this.DocumentModel = documentModel;
		}
		public DocumentModel DocumentModel { get; }
		/// <summary>
		/// Built anew on each read from the Normal cell style's font height and border styles, and
		/// merged wherever a span of columns has no column format of its own.
		/// </summary>
		public ModelRowHeight NormalStyleModelHeight {
			get {
				CellStyleFormat normal = DocumentModel.StyleSheet.CellStyles.Normal.FormatInfo;
				ModelRowHeight result = new ModelRowHeight();
				result.Merge(CalculateFontHeight(normal.FontInfo).RowHeight, normal.BorderInfo.TopLineStyle, normal.Border.BottomLineStyle);
				return result;
			}
		}
		public int MaxHeight {
			// Round-trips 8192 through layout units, so the cap never exceeds 8192 and never
			// exceeds what LayoutToModel can return, since LayoutToModel clamps its input to 2048
			// layout units.
			get { return Math.Min(8192, LayoutToModel(ModelToLayout(8192))); }
		}
		public float ModelDpi { get { return DocumentModel.UnitConverter.PointsToModelUnitsF(72f); } }
		public void Clear() {
			this.cachedRowHeight.Clear();
		}
		/// <summary>
		/// Clamps the range to the sheet, sums the layout heights of rows that exist, and charges
		/// each missing row the sheet default. Example: rows 0..9 where only rows 2 and 5 exist
		/// give their two heights plus 8 times the default.
		/// </summary>
		public int GetLayoutHeight(Worksheet sheet, int from, int to) {
			from = Math.Max(from, 0);
			to = Math.Min(to, sheet.MaxRowCount - 1);
			if (to < from)
				return 0;
			int totalRowCount = to - from + 1;
			int height = 0;
			foreach (Row row in sheet.Rows.GetExistingRows(from, to)) {
				height += DocumentModel.LayoutUnitManager.RowHeightCalculator.GetLayoutHeight(row);
				totalRowCount--;
			}
			height += totalRowCount * DocumentModel.LayoutUnitManager.RowHeightCalculator.GetLayoutHeight(sheet);
			return height;
		}
		/// <summary>
		/// An existing row gives its own height, and a missing row that is not visible gives 0. A
		/// negative index or a missing visible row falls back to the sheet default.
		/// </summary>
		public float GetRowHeightF(Worksheet sheet, int rowIndex) {
			if (rowIndex >= 0) {
				Row row = sheet.Rows.TryGetRow(rowIndex);
				if (row != null)
					return GetRowHeightF(row);
				if (!sheet.IsRowVisible(rowIndex))
					return 0;
			}
			return GetRowHeightF(sheet);
		}
		public float GetRowHeightF(Worksheet sheet) {
			SheetFormatProperties properties = sheet.Properties.FormatProperties;
			// The default is computed lazily, only when it is not custom and is still 0, and it is
			// stored through SetTo so later calls just read it back.
			if (!properties.IsCustomHeight && properties.DefaultRowHeight == 0) {
				ModelRowHeight rowHeight = CalculateSheetHeight(sheet);
				rowHeight.SetTo(properties, DocumentModel);
			}
			return properties.DefaultRowHeight;
		}
		public float GetRowHeightF(Row row) {
			if (row.IsHidden)
				return 0;
			// A non-positive height covers both an unset 0 and a negated cached value, so either
			// one triggers a fresh calculation that is written back into the row.
			if (!row.IsCustomHeight && row.Height <= 0)
				CalculateAndSetRowHeight(row);
			return row.Height;
		}
		internal void CalculateAndSetRowHeight(Row row) {
			ModelRowHeight rowHeight = CalculateModelRowHeight(row);
			rowHeight.SetTo(row, DocumentModel);
		}
		/// <summary>
		/// Same calculation as CalculateAndSetRowHeight, but the row is left unchanged.
		/// </summary>
		internal float CalculateRowHeight(Row row) {
			ModelRowHeight height = CalculateModelRowHeight(row);
			return height.GetHeight(DocumentModel);
		}
		internal float CalculateDefaultRowHeight(Worksheet Default) {
			ModelRowHeight rowHeight = CalculateSheetHeight(Default);
			return rowHeight.GetHeight(DocumentModel);
		}
		/// <summary>
		/// Merges the format of every column below MaxColumnCount. Any uncovered column, whether
		/// before, between or after the defined columns, or a MaxColumnCount of 0, means some cell
		/// uses the Normal style. Example: columns 0-2 and 5-7 with 8 columns leave 3-4 uncovered,
		/// so Normal is merged.
		/// </summary>
		ModelRowHeight CalculateSheetHeight(Worksheet sheet) {
			ModelRowHeight rowHeight = new ModelRowHeight();
			bool hasDefaultCell = false;
			int prevIndex = -1;
			foreach (Column column in sheet.Columns.GetExistingColumns()) {
				if (column.StartIndex >= sheet.MaxColumnCount) {
					break;
				}
				// This gap test assumes the columns arrive in ascending start order.
				hasDefaultCell |= prevIndex < column.StartIndex - 1;
				prevIndex = column.EndIndex;
				Merge(rowHeight, column.FormatInfo);
			}
			hasDefaultCell |= prevIndex < sheet.MaxColumnCount - 1 || sheet.MaxColumnCount == 0;
			if (hasDefaultCell)
				rowHeight.Merge(NormalStyleModelHeight);
			return rowHeight;
		}
		void Merge(ModelRowHeight rowHeight, CellFormat format) {
			CellAlignmentInfo alignmentInfo = format.AlignmentInfo;
			int rotation = RunFontInfo.GetTextRotationInDegrees(alignmentInfo.TextRotation, DocumentModel);
			int height = 0;
			// Rotated formats contribute a height of 0, but their border styles are still merged.
			if (!RotatedTextUtils.IsRotated(rotation))
				height = CalculateFontHeight(format.FontInfo).RowHeight;
			rowHeight.Merge(height, format.Border.TopLineStyle, format.Border.BottomLineStyle);
		}
		/// <summary>
		/// Walks the row's cells left to right. Each run of columns between cells is filled from
		/// column formats through MergeColumnFormats, or flagged as default cells. A row with
		/// ApplyStyle leaves columns null, so every gap is a default cell and is measured with the
		/// row's own CellFormat.
		/// </summary>
		ModelRowHeight CalculateModelRowHeight(Row row) {
			Worksheet sheet = row.Sheet;
			float maxDigitWidth = 0;
			float maxDigitWidthInPixels = 0;
			// The digit widths are only needed by the non-enhanced column width branch; otherwise
			// they stay 0.
			if (!DocumentModel.CompatibilityOptions.EnhancedColumnWidth) {
				maxDigitWidth = (float)row.DocumentModel.MaxDigitWidth;
				maxDigitWidthInPixels = (float)row.DocumentModel.MaxDigitWidthInPixels;
			}
			List<CellRange> mergedCells = sheet.MergedCells.GetMergedCellRangesIntersectsRange(row.GetCellIntervalRange());
			mergedCells.Sort(new CellRangeLeftSortComparer());
			IEnumerator<CellRange> enumeratorMergedCells = mergedCells.GetEnumerator();
			// The enumerator is positioned on the leftmost range. With no ranges its Current is
			// null, which GetMergedCell reads as no merge.
			enumeratorMergedCells.MoveNext();
			IEnumerator<Column> columns = null;
			if (!row.ApplyStyle) {
				columns = sheet.Columns.GetExistingColumnsEnumerator(0, sheet.MaxColumnCount - 1, false);
				if (!columns.MoveNext())
					columns = null;
			}
			ModelRowHeight height = new ModelRowHeight();
			bool hasDefaultCell = false;
			int prevIndex = -1;
			foreach (Cell cell in row.Cells) {
				// An empty span when this cell directly follows the previous one;
				// MergeColumnFormats returns at once for that case.
				MergeColumnFormats(height, prevIndex + 1, cell.ColumnIndex - 1, ref columns, ref hasDefaultCell);
				CellRange mergedCell = GetMergedCell(enumeratorMergedCells, cell);
				int value = 0;
				// Cells in a merged range taller than one row add only their borders, with a
				// height of 0.
				if (mergedCell == null || mergedCell.Height == 1)
					value = CalculateCellHeight(cell, maxDigitWidth, maxDigitWidthInPixels, mergedCell, row);
				height.Merge(value, cell.FormatInfo.Border.TopLineStyle, cell.FormatInfo.Border.BottomLineStyle);
				prevIndex = cell.ColumnIndex;
			}
			// Covers the columns to the right of the last stored cell.
			MergeColumnFormats(height, prevIndex + 1, sheet.MaxColumnCount - 1, ref columns, ref hasDefaultCell);
			if (hasDefaultCell) {
				if (row.ApplyStyle)
					Merge(height, row.CellFormat);
				else
					height.Merge(NormalStyleModelHeight);
			}
			return height;
		}
		CellRange GetMergedCell(IEnumerator<CellRange> mergedCells, Cell cell) {
			// This relies on the ranges being sorted by left column and the cells coming in
			// ascending column order. The enumerator never goes back: every range ending left of
			// the cell is skipped, and one starting right of it yields null.
			while (mergedCells.Current != null && mergedCells.Current.RightColumnIndex < cell.ColumnIndex) {
				if (!mergedCells.MoveNext())
					return null;
			}
			if (mergedCells.Current == null || mergedCells.Current.LeftColumnIndex > cell.ColumnIndex)
				return null;
			else
				return mergedCells.Current;
		}
		/// <summary>
		/// The column enumerator is shared by reference and only moves forward; once exhausted it
		/// is set to null, so any later gap counts as a default cell. Example: range 3..9 with
		/// columns 2-4 and 7-12 merges both, flags the gap at 5-6, and stops on 7-12 without
		/// advancing so the next gap can reuse it.
		/// </summary>
		void MergeColumnFormats(ModelRowHeight result, int startIndex, int endIndex, ref IEnumerator<Column> columns, ref bool hasDefaultCell) {
			if (startIndex > endIndex)
				return;
			if (columns == null) {
				hasDefaultCell = true;
				return;
			}
			while (columns.Current.EndIndex < startIndex)
				if (!columns.MoveNext()) {
					columns = null;
					hasDefaultCell = true;
					return;
				}
			int prevEnd = startIndex - 1;
			// Columns that start within the range are merged; a column that runs past endIndex
			// ends the loop but stays current.
			while (columns.Current.StartIndex <= endIndex) {
				hasDefaultCell |= prevEnd < columns.Current.StartIndex - 1;
				Merge(result, columns.Current.FormatInfo);
				prevEnd = columns.Current.EndIndex;
				if (columns.Current.EndIndex > endIndex) {
					break;
				}
				if (!columns.MoveNext()) {
					columns = null;
					break;
				}
			}
			// Flags an uncovered tail between the last merged column and endIndex.
			hasDefaultCell |= prevEnd < endIndex;
		}
		/// <summary>
		/// Returns a model height, or 0 when the cell adds nothing. The int.MaxValue starting
		/// values mean no width limit, no height limit and no cap. For rotated wrapped text at plus
		/// or minus 90 degrees, the row's current height bounds the width and the column width
		/// bounds the height. At other rotated angles, the current height caps the result.
		/// </summary>
		int CalculateCellHeight(Cell cell, float maxDigitWidthInLayouts, float maxDigitWidthInPixels, CellRange mergedRange, Row row) {
			if (!DocumentModel.ValidRowHeightCalculationLayoutUnit())
				throw new InvalidOperationException();
			CellFormat format = cell.FormatInfo;
			RunFontInfo font = format.FontInfo;
			FontInfo fontInfo = cell.ActualFont.GetFontInfo();
			CellAlignmentInfo alignmentInfo = format.AlignmentInfo;
			bool wrapText = alignmentInfo.AppliedWrapText;
			int textRotation = RunFontInfo.GetTextRotationInDegrees(alignmentInfo.TextRotation, DocumentModel);
			int width = int.MaxValue;
			int maxRotatedValue = int.MaxValue;
			int unrotatedHeight = int.MaxValue;
			if (RotatedTextUtils.IsRotated(textRotation)) {
				if (cell.Value.IsEmpty || DocumentModel.SuppressCellValueAssignment && cell.HasFormula || mergedRange != null && !DocumentModel.CellOptions.AutoFitMergedCellRowHeight)
					return 0;
				if (wrapText) {
					int heigthEstimate = (int)GetCachedHeight(row);
					if (textRotation == 90 || textRotation == -90) {
						if (cell.Value.IsText) {
							float rowHeightF = GetRowHeightF(cell.Worksheet);
							// When the row was imported and its height equals the sheet default,
							// the width stays unlimited.
							if (heigthEstimate != rowHeightF || !row.IsImportedRowHeight)
								width = ModelToLayout(heigthEstimate);
							maxRotatedValue = GetColumnWidth(cell, alignmentInfo, maxDigitWidthInLayouts, maxDigitWidthInPixels, mergedRange);
							// The column width less the layout gaps becomes the height limit for
							// vertical text, floored at 0.
							maxRotatedValue = Math.Max(0, maxRotatedValue - DocumentModel.ColumnWidthCalculator.GetLayoutGaps(fontInfo, DocumentModel.ViewLayoutUnitManager));
						}
					} else
						unrotatedHeight = heigthEstimate;
				}
			} else {
				if (wrapText && !(DocumentModel.SuppressCellValueAssignment && cell.HasFormula) && (mergedRange == null || DocumentModel.CellOptions.AutoFitMergedCellRowHeight)) {
					width = CalculateAvailableTextWidth(cell, font, alignmentInfo, maxDigitWidthInLayouts, maxDigitWidthInPixels, mergedRange);
					if (width == int.MinValue)
						return 0;
				} else {
					// Unwrapped unrotated text is one line high, and rich text uses its tallest
					// runs through CalculateRichTextLineHeight.
					if (cell.HasRichTextContent)
						return CalculateRichTextLineHeight(DocumentModel.SharedStringTable[cell.Value.SharedStringIndexValue], font);
					return CalculateFontHeight(font).RowHeight;
				}
			}
			return MeasureText(cell, font, fontInfo, wrapText, textRotation, width, maxRotatedValue, unrotatedHeight);
		}
		/// <summary>
		/// Returns int.MinValue when no positive column width is available; the caller turns that
		/// into a height of 0.
		/// </summary>
		int CalculateAvailableTextWidth(Cell cell, RunFontInfo font, CellAlignmentInfo alignment, float maxDigitWidthInLayouts, float maxDigitWidthInPixels, CellRange mergedRange) {
			// An unmerged CenterContinuous cell with content may borrow the width of empty
			// neighbours to its right.
			if (mergedRange == null && alignment.HorizontalAlignment == XlHorizontalAlignment.CenterContinuous && !DocumentModel.CompatibilityOptions.EnableLegacyLayoutEngine && cell.HasContent)
				mergedRange = GetCenterAcrossSelectionRange(cell);
			int width = GetColumnWidth(cell, alignment, maxDigitWidthInLayouts, maxDigitWidthInPixels, mergedRange);
			if (width <= 0)
				return int.MinValue;
			FontInfo defaultFontInfo = DocumentModel.GetDefaultFontInfo();
			int indent = CellIndentValueBuilder.CreateIndent(DocumentModel.LayoutUnitConverter, defaultFontInfo, Math.Max(0, (int)alignment.Indent), DisplayTextIndentType.Normal);
			return ApplyIndent(width, indent, alignment.HorizontalAlignment);
		}
		/// <summary>
		/// Example with width 100 and indent 9: Left or Right gives 91, Distributed gives 82
		/// because both sides are indented, and any other alignment keeps 100.
		/// </summary>
		int ApplyIndent(int width, int indent, XlHorizontalAlignment horizontalAlignment) {
			switch (horizontalAlignment) {
				case XlHorizontalAlignment.Left:
				case XlHorizontalAlignment.Right:
					return width - indent;
				case XlHorizontalAlignment.Distributed:
					return width - 2 * indent;
			}
			return width;
		}
		/// <summary>
		/// Extends right over adjacent stored cells that are CenterContinuous and empty. It stops
		/// at a missing column, another alignment or content. Example: a cell in column 2 with
		/// empty CenterContinuous cells in 3 and 4 and no cell in 5 yields the range 2..4; null
		/// means no neighbour qualified.
		/// </summary>
		CellRange GetCenterAcrossSelectionRange(Cell cell) {
			Row row = cell.Worksheet.Rows[cell.RowIndex];
			int rangeWidth = 0;
			int lastIndex = cell.ColumnIndex;
			if (lastIndex == IndicesChecker.MaxColumnIndex)
				return null;
			foreach (Cell nextCell in row.Cells.GetExistingCells(cell.ColumnIndex + 1, IndicesChecker.MaxColumnIndex)) {
				if (nextCell.ColumnIndex > lastIndex + 1)
					break;
				if (nextCell.FormatInfo.AlignmentInfo.HorizontalAlignment != XlHorizontalAlignment.CenterContinuous)
					break;
				if (nextCell.HasContent)
					break;
				rangeWidth++;
				lastIndex = nextCell.ColumnIndex;
			}
			if (rangeWidth == 0)
				return null;
			return new CellRange(cell.Worksheet, cell.ColumnIndex, cell.RowIndex, cell.ColumnIndex + rangeWidth, cell.RowIndex);
		}
		int GetColumnWidth(Cell cell, CellAlignmentInfo alignment, float maxDigitWidthInLayouts, float maxDigitWidthInPixels, CellRange mergedRange) {
			if (DocumentModel.CompatibilityOptions.EnhancedColumnWidth) {
				ColumnWidthCalculationService service = DocumentModel.ViewLayoutUnitManager.ColumnWidthCalculator as ColumnWidthCalculationService;
				if (mergedRange == null)
					return service.GetPotentialLayoutWidth(cell.Worksheet, cell.ColumnIndex);
				else
					return GetColumnWidthForMergedCells(mergedRange, cell.ColumnIndex, alignment, columnIndex => service.GetLayoutWidth(cell.Worksheet, columnIndex));
			} else {
				IColumnWidthCalculationService columnWidthCalculator = DocumentModel.GetService<IColumnWidthCalculationService>();
				if (mergedRange == null)
					return columnWidthCalculator.CalculateColumnWidthIgnoreHidden(cell.Worksheet, cell.ColumnIndex, maxDigitWidthInLayouts, maxDigitWidthInPixels);
				else
					return GetColumnWidthForMergedCells(mergedRange, cell.ColumnIndex, alignment, columnIndex => columnWidthCalculator.CalculateColumnWidth(cell.Worksheet, columnIndex, maxDigitWidthInLayouts, maxDigitWidthInPixels));
			}
		}
		/// <summary>
		/// Adds the width of each column in the merged range. A zero-width own column under
		/// CenterContinuous returns 0 at once, which the caller treats as no width.
		/// </summary>
		int GetColumnWidthForMergedCells(CellRange mergedRange, int cellColumnIndex, CellAlignmentInfo alignment, Func<int, int> CalculateColumnWidth) {
			int result = 0;
			for (int i = mergedRange.LeftColumnIndex; i <= mergedRange.RightColumnIndex; i++) {
				int layoutColumnWidth = CalculateColumnWidth(i);
				if (layoutColumnWidth == 0 && alignment.HorizontalAlignment == XlHorizontalAlignment.CenterContinuous && i == cellColumnIndex)
					return 0;
				result += layoutColumnWidth;
			}
			return result;
		}
		/// <summary>
		/// The layout gaps are removed before formatting and measuring, and then added back to the
		/// measured width. Empty formatted text falls back to the font height. The result is
		/// converted to model units, capped at MaxHeight and then at oldHeight, which is
		/// int.MaxValue except for wrapped text rotated to angles other than plus or minus 90
		/// degrees.
		/// </summary>
		int MeasureText(Cell cell, RunFontInfo font, FontInfo fontInfo, bool wrapText, int textRotation, int availableTextWidth, int availableTextHeight, int oldHeight) {
			int fullGaps = DocumentModel.ColumnWidthCalculator.GetFullLayoutGapsForWrapText(fontInfo, DocumentModel.ViewLayoutUnitManager);
			availableTextWidth = Math.Max(0, availableTextWidth - fullGaps);
			NumberFormatParameters parameters = new NumberFormatParameters(new CellFormatStringMeasurer(cell), availableTextWidth);
			string textToMeasure = cell.GetFormatResult(parameters).TextToMeasure;
			if (string.IsNullOrEmpty(textToMeasure))
				return CalculateFontHeight(font).RowHeight;
			FormattedStringItem richText = null;
			if (cell.HasRichTextContent && availableTextWidth > 0)
				richText = DocumentModel.SharedStringTable[cell.Value.SharedStringIndexValue];
			Size cellSize = MeasureText(cell, font, fontInfo, richText, textToMeasure, wrapText, textRotation, availableTextWidth, availableTextHeight);
			cellSize.Width += fullGaps;
			// Captured before rotation, because ApplyRotationRelativeHorizon changes the size.
			int fontHeight = cellSize.Height;
			cellSize = RotatedTextUtils.ApplyRotationRelativeHorizon(cellSize, textRotation);
			int absRotation = Math.Abs(textRotation);
			// Only non-zero angles reach GetMaxRotatedWidth, which divides by the sine and tangent
			// of the angle.
			if (0 < absRotation && absRotation <= LastSmallAngle && !cell.Value.IsText) {
				int maxRotatedWidth = GetMaxRotatedWidth(fontHeight, cellSize.Height, absRotation);
				if (maxRotatedWidth < textToMeasure.Length * fontInfo.MaxDigitWidth)
					++cellSize.Height;
			}
			int modelHeight = Math.Min(MaxHeight, LayoutToModel(cellSize.Height));
			return Math.Min(oldHeight, modelHeight);
		}
		/// <summary>
		/// Horizontal run available to rotated text: the cell height projected along the angle,
		/// less the font height's offset. Example at 16 degrees with cellHeight 30 and fontHeight
		/// 15: 30/0.2756 is about 108.9, 15/0.2867 is about 52.3, giving 56.
		/// </summary>
		int GetMaxRotatedWidth(int fontHeight, int cellHeight, int angleRelativeHorizon) {
			double a = RotatedTextUtils.ConvertDegreesToRadian(angleRelativeHorizon);
			double xProjectionOfCellHeight = cellHeight / Math.Sin(a);
			double xProjectionOfFontHeight = fontHeight / Math.Tan(a);
			int cellWidth = (int)(xProjectionOfCellHeight - xProjectionOfFontHeight);
			return cellWidth;
		}
		Size MeasureText(Cell cell, RunFontInfo font, FontInfo fontInfo, FormattedStringItem richText, string text, bool wrapText, int textRotation, int availableTextWidth, int availableTextHeight) {
			if (CYMENEX.Office.Utils.RotatedTextUtils.IsRotated(textRotation)) {
				FontInfoKey fontName = cell.FontKey;
				int fontInfoIndex = RunFontInfo.GetFontInfoIndex(DocumentModel, fontName.Name, fontName.Size, fontName.Bold,
					fontName.Italic, fontName.Script, fontName.StrikeThrough, fontName.Underline, 0);
				fontInfo = DocumentModel.FontCache[fontInfoIndex];
			}
			// Substitution applies only when plain text is measured, not the rich text runs
			// themselves.
			if ((richText == null || richText.Content != text) && DocumentModel.ViewOptions.UseFontSubstitution && DocumentModel.CompatibilityOptions.EnhancedLayout) {
				SubstituteFontBuilder builder = new SubstituteFontBuilder(DocumentModel, true);
				fontInfo = builder.SubstituteFont(fontInfo, text);
			}
			CellHeightMeasurer heightMeasurer;
			if (richText != null && richText.Content == text)
				heightMeasurer = new CellHeightMeasurer(DocumentModel, font, fontInfo, wrapText, textRotation, cell.Value.IsText, richText, DocumentModel.ViewLayoutUnitManager);
			else
				heightMeasurer = new CellHeightMeasurer(DocumentModel, font, fontInfo, wrapText, textRotation, cell.Value.IsText, text, DocumentModel.ViewLayoutUnitManager);
			Size size = heightMeasurer.CalculateCellSize(availableTextWidth);
			// Only a height limit other than int.MaxValue can trigger the search for a wider
			// layout that fits.
			if (size.Height > availableTextHeight)
				size = CalculateOptimalSize(heightMeasurer, availableTextHeight, size);
			return size;
		}
		/// <summary>
		/// Binary search over width between the given size, which is too tall, and the
		/// unlimited-width size, for the narrowest width whose height fits. If even the unlimited
		/// width is too tall, the original size is returned unchanged.
		/// </summary>
		Size CalculateOptimalSize(CellHeightMeasurer heightMeasurer, int availableTextHeight, Size size) {
			Size maxSize = heightMeasurer.CalculateCellSize(int.MaxValue);
			if (maxSize.Height > availableTextHeight)
				return size;
			if (maxSize.Height == availableTextHeight)
				return maxSize;
			Size min = size;
			Size max = maxSize;
			do {
				int average = (min.Width + max.Width) / 2;
				maxSize = heightMeasurer.CalculateCellSize(average);
				if (maxSize.Height > availableTextHeight) {
					// A too-tall result that is wider than min raises the lower bound; otherwise
					// CheckOptimum probes one unit left of max.
					if (maxSize.Width > min.Width) {
						min = maxSize;
						continue;
					}
					if (CheckOptimum(heightMeasurer, availableTextHeight, ref max))
						break;
				} else
					max = maxSize;
			} while (max.Width - min.Width > 1);
			return max;
		}
		/// <summary>
		/// Returns true when one unit narrower than max is too tall, meaning max is already the
		/// narrowest fit; otherwise max moves to that narrower size.
		/// </summary>
		bool CheckOptimum(CellHeightMeasurer heightMeasurer, int availableTextHeight, ref Size max) {
			Size size = heightMeasurer.CalculateCellSize(max.Width - 1);
			if (size.Height > availableTextHeight)
				return true;
			max = size;
			return false;
		}
		/// <summary>
		/// Ascent and descent are maximised separately across runs, then added. Example: runs with
		/// row/em heights 20/16 and 24/18 give 18 + max(4, 6) = 24 layout units before conversion.
		/// </summary>
		int CalculateRichTextLineHeight(FormattedStringItem item, RunFontInfo cellFont) {
			int aboveBaseLineHeight = 0;
			int belowBaseLineHeight = 0;
			foreach (FormattedStringItemPart part in item.Items) {
				RunFontInfo font = part.HasFontProperties ? part.Font : cellFont;
				RowHeightInfo rowHeight = CalculateLayoutFontHeight(font);
				aboveBaseLineHeight = Math.Max(aboveBaseLineHeight, rowHeight.EmHeight);
				belowBaseLineHeight = Math.Max(belowBaseLineHeight, rowHeight.RowHeight - rowHeight.EmHeight);
			}
			return LayoutToModel(aboveBaseLineHeight + belowBaseLineHeight);
		}
		/// <summary>
		/// Converts the cached model heights back to layout units with rounding.
		/// </summary>
		internal RowHeightInfo CalculateLayoutFontHeight(RunFontInfo font) {
			RowHeightInfo fontRowHeight = CalculateFontHeight(font);
			return new RowHeightInfo(ModelToLayout(fontRowHeight.RowHeight), ModelToLayout(fontRowHeight.EmHeight));
		}
		/// <summary>
		/// Scheme fonts are resolved to a theme typeface before keying, so two keys differ only
		/// when their resolved fonts differ.
		/// </summary>
		internal RowHeightInfo CalculateFontHeight(RunFontInfo font) {
			font = GetActualRunFontInfo(font);
			CYMENEX.SyvoRia.Model.FontInfoKey fontKey = CYMENEX.SyvoRia.Model.FontInfoKey.FromFontInfoKey(font);
			RowHeightInfo rowHeight;
			if (!this.cachedRowHeight.TryGetValue(fontKey, out rowHeight)) {
				rowHeight = DocumentModel.ViewLayoutUnitManager.RowHeightCalculator.CalculateFontHeight(font);
				rowHeight = new CYMENEX.Office.Drawing.RowHeightInfo(LayoutToModel(rowHeight.RowHeight), LayoutToModel(rowHeight.EmHeight));
				this.cachedRowHeight.Add(fontKey, rowHeight);
			}
			return rowHeight;
		}
		/// <summary>
		/// No scheme resolution happens here; the supplied fontInfo is used only when the key is
		/// not yet cached.
		/// </summary>
		internal RowHeightInfo CalculateFontHeight(IFontInfoKey font, FontInfo fontInfo) {
			RowHeightInfo rowHeight;
			CYMENEX.SyvoRia.Model.FontInfoKey fontKey = CYMENEX.SyvoRia.Model.FontInfoKey.FromFontInfoKey(font);
			if (!cachedRowHeight.TryGetValue(fontKey, out rowHeight)) {
				rowHeight = DocumentModel.ViewLayoutUnitManager.RowHeightCalculator.CalculateFontHeight(font, fontInfo);
				rowHeight = new CYMENEX.Office.Drawing.RowHeightInfo(LayoutToModel(rowHeight.RowHeight), LayoutToModel(rowHeight.EmHeight));
				cachedRowHeight.Add(fontKey, rowHeight);
			}
			return rowHeight;
		}
		/// <summary>
		/// Works on a clone, so the object passed in keeps its scheme style and name.
		/// </summary>
		RunFontInfo GetActualRunFontInfo(RunFontInfo runFontInfo) {
			if (runFontInfo.SchemeStyle != XlFontSchemeStyles.None) {
				runFontInfo = runFontInfo.Clone();
				runFontInfo.Name = DocumentModel.OfficeTheme.FontScheme.GetTypeface(runFontInfo.SchemeStyle, DocumentModel.Culture);
				runFontInfo.SchemeStyle = XlFontSchemeStyles.None;
			}
			return runFontInfo;
		}
		/// <summary>
		/// Clamps the input to 2048, scales it to model units, and rounds it to a multiple of
		/// radix. The scaled value divided by radix rounds up when its fraction is at least
		/// 1/modelRadix, and down otherwise. Example with radix 5 and modelRadix 2: 60.4 gives 300
		/// and 60.6 gives 305.
		/// </summary>
		private int LayoutToModel(int value) {
			float layoutDpi = DocumentModel.ViewLayoutUnitManager.LayoutUnitConverter.Dpi;
			float modelDpi = ModelDpi;
			int radix = 5;
			int modelRadix = 2;
			if (layoutDpi >= 120f) {
				if (layoutDpi >= 336f) {
					radix = 1;
					modelRadix = 7;
				} else {
					radix = 2;
					modelRadix = 15;
				}
			}
			value = Math.Min(value, 2048);
			int result = (int)(Math.Ceiling(Math.Floor((double)(value * modelDpi / layoutDpi / radix * modelRadix)) / modelRadix) * radix);
			// Keeps the result strictly below 2048 layout units when it is converted back.
			if (result * layoutDpi / modelDpi >= 2048f)
				result--;
			return result;
		}
		/// <summary>
		/// Rounds to the nearest layout unit, unlike LayoutToModel's stepped rounding.
		/// </summary>
		private int ModelToLayout(int value) {
			return (int)Math.Round((double)(value * this.DocumentModel.ViewLayoutUnitManager.LayoutUnitConverter.Dpi / ModelDpi));
		}
		public void RecalculateRowHeightsDeffered() {
			WorksheetCollection sheets = DocumentModel.Sheets;
			for (int i = sheets.Count - 1; i >= 0; i--)
				RecalculateRowHeightsDeffered(sheets[i]);
		}
		void RecalculateRowHeightsDeffered(Worksheet sheet) {
			// Rows are revisited when enhanced row height is on, or when the sheet has no cached
			// default height with padding.
			bool isRecalculationRequired = DocumentModel.CompatibilityOptions.EnhancedRowHeight;
			if (!isRecalculationRequired) {
				float defaultHeight;
				isRecalculationRequired = !sheet.TryGetCachedDefaultRowHeightWithPadding(out defaultHeight);
			}
			if (isRecalculationRequired) {
				foreach (Row row in sheet.Rows.GetExistingRows()) {
					RecalculateHeight(row);
				}
			}
		}
		/// <summary>
		/// The font cache is cleared first so that recalculation does not reuse stale font metrics.
		/// </summary>
		public void RecalculateHeight() {
			Clear();
			RecalculateHeightCore();
		}
		internal void RecalculateHeightCore() {
			WorksheetCollection sheets = DocumentModel.Sheets;
			for (int i = sheets.Count - 1; i >= 0; i--)
				RecalculateHeight(sheets[i]);
		}
		/// <summary>
		/// In enhanced mode, the sheet default and every stored row keep their heights as negated
		/// cached values. Otherwise the cached default and the document's cached row height are
		/// reset to zero.
		/// </summary>
		public void RecalculateHeight(Worksheet sheet) {
			sheet.AccumulatedOffset.ResetDefaultRowHeight();
			if (DocumentModel.CompatibilityOptions.EnhancedRowHeight) {
				RecalculateHeightCore(sheet.Properties.FormatProperties);
				RecalculateRowHeightsDeffered(sheet);
			} else {
				sheet.SetCachedDefaultRowHeight(DefaultRowHeight, DefaultRowHeight);
				DocumentModel.ResetCachedRowHeight();
			}
		}
		public void RecalculateHeight(Worksheet sheet, int rowIndex) {
			Row row = sheet.Rows.TryGetRow(rowIndex);
			if (row != null)
				RecalculateHeight(row);
		}
		/// <summary>
		/// Outside enhanced mode, a negative height becomes its absolute value for imported rows
		/// and 0 for other rows, so it is computed again on the next read.
		/// </summary>
		public void RecalculateHeight(Row row) {
			if (DocumentModel.CompatibilityOptions.EnhancedRowHeight)
				RecalculateHeightCore(row);
			else {
				row.CachedHeight = 0;
				if (row.Height < 0)
					row.SetHeightCore(row.IsImportedRowHeight ? GetCachedHeight(row) : DefaultRowHeight);
			}
		}
		/// <summary>
		/// Negating keeps the old height as a hint but makes it non-positive, so GetRowHeightF
		/// recalculates it. Custom heights and import/export mode are left alone, while the thick
		/// flags are cleared in every case.
		/// </summary>
		void RecalculateHeightCore(IRowHeightContainer container) {
			if (!container.CustomHeight && !DocumentModel.DataContext.ImportExportMode)
				container.ResetRowHeight(ConvertHeightToCached(container.RowHeight));
			container.ThickTop = false;
			container.ThickBottom = false;
		}
		public void SetCachedHeight(Row row, float height) {
			row.SetHeightCore(ConvertHeightToCached(height));
		}
		/// <summary>
		/// Example: 25 becomes -25, while 0 and values that are already negative are returned
		/// unchanged, so a cached height is never flipped back.
		/// </summary>
		float ConvertHeightToCached(float height) {
			return height <= 0 ? height : -height;
		}
		float GetCachedHeight(Row row) {
			return row.Height < 0 ? -row.Height : row.Height;
		}
		/// <summary>
		/// An imported cached height is used as its absolute value. Any other non-positive height
		/// is computed without being stored. Example: -18 on an imported row gives 18, and -18 on
		/// any other row is recalculated.
		/// </summary>
		public float GetActualRowHeight(Row row) {
			float height = HasImportedHeight(row) ? GetCachedHeight(row) : row.Height;
			if (height <= 0)
				height = CalculateRowHeight(row);
			return height;
		}
		public bool TryGetImportedHeight(Row row, out float height) {
			height = 0;
			if (HasImportedHeight(row)) {
				height = GetCachedHeight(row);
				return true;
			}
			else
				return false;
		}
		bool HasImportedHeight(Row row) {
			return row.Height <= 0 && row.IsImportedRowHeight;
		}
		/// <summary>
		/// Nothing happens unless the height is custom. The change goes through history inside
		/// BeginUpdate and EndUpdate; enhanced mode keeps the old height as a cached value, and
		/// otherwise it becomes 0. The event fires only when the height actually changed and the
		/// sheet has a name.
		/// </summary>
		public void ClearCustomHeight(Row row) {
			float oldHeight = row.Height;
			if (!row.IsCustomHeight)
				return;
			DocumentModel.BeginUpdate();
			try {
				row.SetCustomRowHeightWithHistory(false, DocumentModel.CompatibilityOptions.EnhancedRowHeight ? ConvertHeightToCached(row.Height) : DefaultRowHeight);
			}
			finally {
				DocumentModel.EndUpdate();
			}
			if (oldHeight != row.Height && !string.IsNullOrEmpty(row.Sheet.Name))
				DocumentModel.RaiseRowHeightChanged(new RowHeightChangedEventArgs(row.Sheet.Name, row.RowIndex));
		}
	}
}
