/*
 * Builds the single-cell text boxes of one page row by row. GenerateCellsContentCore walks the
 * cell formats of the extended print range and calls FinishRow whenever the model row changes,
 * then Init to reset the per-row state. Each cell that has a value, a formula or a visible fill
 * gets a SingleCellTextBox, added both to the row list and to the page content. CreateSingleBox
 * narrows clip ranges so overflowing text stops at the next value. FinishRow trims overlapping
 * long text boxes, turns eligible single boxes into long text boxes and records border breaks and
 * row info.
 */
namespace CYMENEX.SyvoRia.PrintLayoutEngine {
	using System;
	using System.Collections.Generic;
	using CYMENEX.Utils;
	using CYMENEX.SyvoRia.Layout.TextBoxes;
	using CYMENEX.SyvoRia.Model;
	using CYMENEX.SyvoRia.Printing;

	public class PreliminaryCellsContentGenerator {
		private readonly PreliminaryDocumentLayout layout;
		private readonly DisplayFormatBuilder displayFormatBuilder;
		private readonly DocumentLayoutCache cache;
		private readonly Page page;
		/// <summary>
		/// Boxes created for the current row only; Init clears this list and reuses it.
		/// </summary>
		List<SingleCellTextBox> singleBoxes;
		/// <summary>
		/// Count of page content single boxes at Init. Item i of singleBoxes sits at
		/// initialSingleBoxCount + i in page.Content.SingleBoxes, because AppendSingleCellTextBox
		/// adds each box to both lists together.
		/// </summary>
		int initialSingleBoxCount;
		int modelRowIndex;
		int gridRowIndex;
		/// <summary>
		/// Most recent box in this row whose cell value is non-empty; CreateSingleBox clips it
		/// against the next such box.
		/// </summary>
		SingleCellTextBox lastNonEmptyCell;
		public PreliminaryCellsContentGenerator(Page page, PreliminaryDocumentLayout layout, DocumentLayoutCache cache) {
			Guard.ArgumentNotNull(page, nameof(page));
			Guard.ArgumentNotNull(layout, nameof(layout));
			Guard.ArgumentNotNull(cache, nameof(cache));
			this.page = page;
			this.layout = layout;
			this.cache = cache;
			displayFormatBuilder = new DisplayFormatBuilder();
			// A model row of -1 makes the first enumerated row count as a change. The resulting
			// FinishRow has no boxes and a negative grid row, so it records nothing.
			Init(-1, -1);
		}
		protected PreliminaryDocumentLayout Layout { get { return layout; } }
		protected Page Page { get { return page; } }
		protected List<SingleCellTextBox> SingleBoxes { get { return singleBoxes; } }
		protected int InitialSingleBoxCount { get { return initialSingleBoxCount; } }
		protected int ModelRowIndex { get { return modelRowIndex; } }
		protected int GridRowIndex { get { return gridRowIndex; } }
		protected DisplayFormatBuilder DisplayFormatBuilder { get { return displayFormatBuilder; } }
		protected Worksheet Sheet { get { return Layout.Sheet; } }
		protected DocumentLayoutCache Cache { get { return cache; } }
		public void GenerateContent() {
			GenerateCellsContentCore();
			// Closes the last row, which the enumeration loop never finishes because no further
			// row change follows it.
			FinishRow();
		}
		protected void FinishRow() {
			int singleBoxCount = singleBoxes.Count;
			ComplexBoxCollection<LongTextCellBox> longTextBoxCollection = layout.LongTextCellBoxes;
			PageContent content = page.Content;
			// For every new single box, long text boxes already on the same grid row that reach
			// its column are cut back to stop before it.
			for (int i = singleBoxCount - 1; i >= 0; i--) {
				SingleCellTextBox box = singleBoxes[i];
				Office.Utils.ChunkedList<LongTextCellBox> longBoxes;
				if (!longTextBoxCollection.TryGetValue(box.GridRowIndex, out longBoxes))
					continue;
				// Walks backward so that removing the long box at j does not skip the next one.
				for (int j = longBoxes.Count - 1; j >= 0; j--) {
					LongTextCellBox longBox = longBoxes[j];
					// This long box ends left of the cell, so there is no overlap.
					if (longBox.ClipLastColumnIndex < box.GridColumnIndex)
						continue;
					if (longBox.ClipFirstColumnIndex <= box.GridColumnIndex) {
						// Example: a cell at column 5 and a long box clipped to 2..8 give a long
						// box clipped to 2..4. At the page's first actual column there is nothing
						// to the left to keep, so the long box is dropped from both the page
						// content and the row collection.
						if (box.GridColumnIndex != page.GridColumns.ActualFirstIndex) {
							longBox.ClipLastColumnIndex = (short) (box.GridColumnIndex - 1);
						} else {
							content.LongTextCellBoxes.Remove(longBox);
							longBoxes.Remove(longBox);
						}
					}
				}
			}
			CalculateBorderBreaks(cache);
		}
		void CalculateBorderBreaks(DocumentLayoutCache cache) {
			PageContent content = page.Content;
			RowVerticalBorderBreaks borderBreaks = layout.VerticalBorderBreaks;
			ComplexBoxCollection<LongTextCellBox> longTextBoxCollection = layout.LongTextCellBoxes;
			IBorderBreaks breaks = null;
			int longCellCount = singleBoxes.Count;
			// Goes from last to first so that RemoveAt(index) shifts only entries that have
			// already been handled, which keeps the remaining initialSingleBoxCount + i positions
			// valid.
			for (int i = longCellCount - 1; i >= 0; i--) {
				int index = initialSingleBoxCount + i;
				SingleCellTextBox box = singleBoxes[i];
				// Drops any continuous breaks this model row already holds at the box's column
				// before they are collected again below.
				if (borderBreaks.ContainsKey(modelRowIndex))
					borderBreaks.RemoveContinuousBreaks(modelRowIndex, box.GridColumnIndex);
				// All boxes of the row share one BorderBreaks instance; it is created only if the
				// row has at least one box.
				if (breaks == null)
					breaks = new BorderBreaks();
				// A null result leaves the box as a single box. Otherwise the box is replaced by a
				// long text box in the page content and is registered under this grid row.
				LongTextCellBox longTextBox = PreliminaryLongTextBoxCalculator.TryCreate(cache, page, layout, gridRowIndex, box, breaks, index);
				if (longTextBox != null) {
					content.SingleBoxes.RemoveAt(index);
					content.LongTextCellBoxes.Add(longTextBox);
					longTextBoxCollection.AddBox(gridRowIndex, longTextBox);
				}
			}
			// Breaks are sorted and stored only when the row produced any.
			if (breaks != null && !breaks.IsEmpty) {
				breaks.Sort();
				borderBreaks.Add(modelRowIndex, breaks);
			}
			PreliminaryPageRowInfo rowInfo = new PreliminaryPageRowInfo();
			rowInfo.GridRowIndex = gridRowIndex;
			// Index of the last single box on the page after this row, or -1 if the page has none.
			rowInfo.LastCellIndex = content.SingleBoxes.Count - 1;
			// A negative grid row index comes from the initial Init(-1, -1) or from a row that is
			// not on the grid, and is not recorded.
			if (rowInfo.GridRowIndex >= 0)
				layout.SingleBoxRowInfos.Add(rowInfo);
		}
		protected void Init(int modelRowIndex, int gridRowIndex) {
			this.modelRowIndex = modelRowIndex;
			this.gridRowIndex = gridRowIndex;
			if (singleBoxes == null)
				singleBoxes = new List<SingleCellTextBox>();
			else
				singleBoxes.Clear();
			lastNonEmptyCell = null;
			// Taken after the previous row was finished, so it already reflects any single boxes
			// removed by CalculateBorderBreaks.
			initialSingleBoxCount = page.Content.SingleBoxes.Count;
		}
		/// <summary>
		/// The clip range by default spans from the box to the last page grid column. A non-empty
		/// value shown as a formula, or one with an icon set, is clipped to its own column.
		/// Otherwise the previous non-empty box stops one column before this one, and this box
		/// starts right after it. Example: a previous non-empty box at grid column 2 and this one
		/// at 5 give the previous box ClipLast 4 and this box ClipFirst 3. Boxes kept only for
		/// their fill do not take part in this.
		/// </summary>
		protected SingleCellTextBox CreateSingleBox(DocumentLayoutCache cache, short gridColumnIndex, CellPosition position, FormatProvider formatProvider, DisplayFormat displayFormat) {
			bool hasPivotIndent = formatProvider.GetHasPivotIndent(Sheet.PivotTables, position);
			int formatIndex = CachedDisplayFormatBuilder.GetCachedFormatIndex(displayFormat, cache);
			SingleCellTextBox result = new SingleCellTextBox(formatIndex, formatProvider.HasCell, hasPivotIndent);
			result.GridColumnIndex = gridColumnIndex;
			result.GridRowIndex = gridRowIndex;
			result.ClipLastColumnIndex = (short) (page.GridColumns.Count - 1);
			if (!formatProvider.GetCellValue(Sheet, position).IsEmpty) {
				if (Sheet.ActiveView.ShowFormulas || result.GetFormat(cache).PaintedCFInfo.HasIconSet) {
					result.ClipFirstColumnIndex = gridColumnIndex;
					result.ClipLastColumnIndex = gridColumnIndex;
				}
				else if (lastNonEmptyCell != null) {
					CachedDisplayFormat lastFormat = lastNonEmptyCell.GetFormat(cache);
					int angleInDegree = Sheet.Workbook.UnitConverter.ModelUnitsToDegree(lastFormat.Alignment.TextRotation);
					// If the previous text is rotated, neither box's clip is changed here.
					bool isLastCellClipped = Office.Utils.RotatedTextUtils.IsRotated(angleInDegree);
					if (!isLastCellClipped) {
						bool hasIconSet = lastFormat.PaintedCFInfo.HasIconSet;
						// A previous cell with an icon set already ends at its own column, so only
						// this box's start is moved.
						if (!hasIconSet)
							lastNonEmptyCell.ClipLastColumnIndex = (short) (gridColumnIndex - 1);
						result.ClipFirstColumnIndex = (short) (lastNonEmptyCell.GridColumnIndex + 1);
					}
				}
				// Only boxes with non-empty values become the left neighbor of later boxes.
				lastNonEmptyCell = result;
			}
			return result;
		}
		protected virtual void GenerateCellsContentCore() {
			LogGenerateCellsContentCoreBefore();
			RangeFormatsEnumerator enumerator = new RangeFormatsEnumerator(layout.ExtendedPrintRange);
			PageGrid gridColumns = page.GridColumns;
			PageGrid gridRows = page.GridRows;
			PageContent pageContent = page.Content;
			while (enumerator.MoveNext()) {
				int rowIndex = enumerator.RowIndex;
				if (rowIndex != ModelRowIndex) {
					FinishRow();
					// The cancellation check runs only when a new row starts at a multiple of 1024
					// (rows 0, 1024, 2048 and so on).
					if (rowIndex % 1024 == 0)
						layout.Sheet.Workbook.EnsureOperationIsNotCancelled();
					Init(rowIndex, gridRows.CalculateExactOrNearItem(rowIndex));
					// Runs after Init so that ModelRowIndex and GridRowIndex already refer to the
					// new row.
					PreliminaryLongTextBoxCalculator.RemoveLongTextBoxes(gridColumns, pageContent, layout, ModelRowIndex, GridRowIndex);
				}
				int column = enumerator.ColumnIndex;
				// A negative index means the column is not on this page, so the cell gets no box.
				short gridColumnIndex = (short) gridColumns.TryCalculateIndex(column);
				if (gridColumnIndex >= 0)
					AppendSingleCellTextBox(column, rowIndex, gridColumnIndex, enumerator.Current);
			}
		}

		private void LogGenerateCellsContentCoreBefore()
			=> Internal.LogServiceHelper.LogMessage(layout.Sheet.Workbook, Office.Services.LogCategory.Message, @"{""name"": ""PreliminaryCellsContentGenerator.GenerateCellsContentCore"" }");

		protected void AppendSingleCellTextBox(int column, int row, short gridColumnIndex, FormatProvider provider) {
			CellPosition position = new CellPosition(column, row);
			// CreateDisplayFormat must run before Options is read, because the checks below use
			// the options set by that call.
			DisplayFormat displayFormat = displayFormatBuilder.CreateDisplayFormat(Sheet, position, provider);
			DisplayFormatOptions options = displayFormatBuilder.Options;
			// A box is needed when an existing cell has a formula or a value type, or when the
			// fill is visible even without a cell.
			if ((provider.HasCell && (options.HasFormula || options.CellValueType != CellValueType.None)) || displayFormat.Fill.IsVisible) {
				SingleCellTextBox textBox = CreateSingleBox(cache, gridColumnIndex, position, provider, displayFormat);
				singleBoxes.Add(textBox);
				page.Content.SingleBoxes.Add(textBox);
			}
		}
	}
}
