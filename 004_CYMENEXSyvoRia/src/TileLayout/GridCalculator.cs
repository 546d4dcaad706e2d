/*
 * Computes the layout of a worksheet grid in tiles. PrepareTileOffsets splits the visible columns
 * into tiles of 32 and the visible rows into tiles of 128, recording each tile's first model
 * index. The Calculate methods then fill only the tiles that are still null with GridItem entries
 * holding scaled widths or heights. Sizes come either from the workbook's enhanced layout
 * calculators or from the column width service, as the compatibility options choose. The default
 * row height is computed once and reused for every row that has no stored Row object.
 */
using System;
using System.Collections.Generic;
using CYMENEX.Utils;
using CYMENEX.SyvoRia.Model;
using CYMENEX.SyvoRia.Utils;

namespace CYMENEX.SyvoRia.TileLayout {
	#region GridCalculator
	public class GridCalculator {
		readonly Worksheet sheet;
		readonly ILayoutCalculatorBehaviour behaviour;
		readonly float scalingFactor;
		readonly IRowHeightCalculationService rowHeightCalculator;
		readonly IColumnWidthCalculationService columnWidthCalculator;
		/// <summary>
		/// Both digit widths are already multiplied by scalingFactor. They are set only when at
		/// least one enhanced option is off, and stay zero otherwise.
		/// </summary>
		readonly float cachedMaxDigitWidth;
		readonly float cachedMaxDigitWidthInPixels;
		public GridCalculator(Worksheet sheet) : this(sheet, 1.0f, new NormalLayoutCalculatorBehaviour(sheet.Workbook)) {  }
		public GridCalculator(Worksheet sheet, float scalingFactor, ILayoutCalculatorBehaviour behaviour) {
			Guard.ArgumentNotNull(sheet, "sheet");
			this.sheet = sheet;
			this.scalingFactor = scalingFactor;
			this.behaviour = behaviour;
			if (sheet.Workbook.CompatibilityOptions.EnhancedRowHeight)
				rowHeightCalculator = sheet.Workbook.GetService<IRowHeightCalculationService>();
			if (!sheet.Workbook.CompatibilityOptions.EnhancedRowHeight || !sheet.Workbook.CompatibilityOptions.EnhancedColumnWidth) {
				columnWidthCalculator = sheet.Workbook.GetService<IColumnWidthCalculationService>();
				cachedMaxDigitWidth = behaviour.ConvertUnit(columnWidthCalculator.CalculateMaxDigitWidthInLayoutUnits(sheet.Workbook)) * scalingFactor;
				cachedMaxDigitWidthInPixels = columnWidthCalculator.CalculateMaxDigitWidthInPixels(sheet.Workbook) * scalingFactor;
			}
		}
		protected Worksheet Sheet { get { return sheet; } }
		protected ILayoutCalculatorBehaviour Behaviour { get { return behaviour; } }
		protected float CachedMaxDigitWidth { get { return cachedMaxDigitWidth; } }
		protected float CachedMaxDigitWidthInPixels { get { return cachedMaxDigitWidthInPixels; } }
		protected IRowHeightCalculationService RowHeightCalculator { get { return rowHeightCalculator; } } 
		protected IColumnWidthCalculationService ColumnWidthCalculator { get { return columnWidthCalculator; } } 
		/// <summary>
		/// -1 marks the height as not yet computed; CalculateDefaultGridRow fills it once with a
		/// converted and scaled value.
		/// </summary>
		int cachedDefaultRowHeight = -1;
		protected int CachedDefaultRowHeight { get { return cachedDefaultRowHeight; } }
		protected internal ProgressIndicationWrapper ProgressIndication { get; set; }
		public bool PrepareTileOffsets(TileLayout layout) {
			if (!PrepareTileColumnOffsets(layout.GridColumns.TileOffsets))
				return false;
			return PrepareTileRowOffsets(layout.GridRows.TileOffsets);
		}
		public bool PrepareTileRowOffsets(List<int> offsets) {
			IEnumerable<IIndexRange> visibleItemsEnumerable = sheet.Rows.RowsVisibility.GetRowsIndexesRangeEnumerable(0, IndicesChecker.MaxRowIndex, true);
			return PrepareTileOffsets(offsets, visibleItemsEnumerable, 128, IndicesChecker.MaxRowCount);
		}
		public bool PrepareTileColumnOffsets(List<int> offsets) {
			IEnumerable<IIndexRange> visibleItemsEnumerable = sheet.Columns.GetVisibleColumnRanges(0, IndicesChecker.MaxColumnIndex);
			return PrepareTileOffsets(offsets, visibleItemsEnumerable, 32, IndicesChecker.MaxColumnCount);
		}
		/// <summary>
		/// An already filled list is left untouched. Otherwise a running count of items not yet
		/// placed in a tile is kept, and a negative count means room left in the last tile. Example
		/// with tileSize 32: range 0..99 adds offsets 0, 32, 64 and 96 and leaves -28. A following
		/// range 150..159 makes it -18 and adds nothing. A range 200..299 then makes it 82 and adds
		/// 299-82+1 = 218. Returns false when nothing is visible.
		/// </summary>
		bool PrepareTileOffsets(List<int> offsets, IEnumerable<IIndexRange> visibleItemsEnumerable, int tileSize, int maxItemsCount) {
			if (offsets.Count > 0)
				return true;
			int visibleItemsCount = 0;
			int last = 0;
			foreach (IIndexRange item in visibleItemsEnumerable) {
				last = item.EndIndex;
				visibleItemsCount += last - item.StartIndex + 1;
				while (visibleItemsCount > 0) {
					offsets.Add(last - visibleItemsCount + 1);
					visibleItemsCount -= tileSize; 
				}
			}
			return offsets.Count > 0;
		}
		public void Calculate(TileLayout layout, CellRange range) {
			Calculate(layout, range.LeftColumnIndex, range.TopRowIndex, range.RightColumnIndex, range.BottomRowIndex);
		}
		/// <summary>
		/// Rows are given as model indices, but columns are turned into tile indices first, so the
		/// column offsets must already be prepared.
		/// </summary>
		public void Calculate(TileLayout layout, int left, int top, int right, int bottom) {
			GridItems columns = layout.GridColumns;
			CalculateGridRowsModelIndices(top, bottom, layout.GridRows);
			CalculateGridColumns(columns.GetTileIndex(left), columns.GetTileIndex(right), columns);
		}
		public void CalculateGridColumns(int leftTileIndex, int rightTileIndex, GridItems items) {
			for (int tileIndex = leftTileIndex; tileIndex <= rightTileIndex; tileIndex++) {
				if (items[tileIndex] != null)
					continue;
				TileGridItems tile = new TileGridItems(32);
				items[tileIndex] = tile;
				int itemIndex = 0;
				int tileExtent = 0;
				// Columns are taken from the tile's first model index, keeping only those with
				// positive width, until 32 are collected or the sheet ends; Trim then shrinks a
				// shorter tile.
				for (int columnIndex = items.TileOffsets[tileIndex]; columnIndex < IndicesChecker.MaxColumnCount; columnIndex++) {
					int width;
					if (sheet.Workbook.CompatibilityOptions.EnhancedColumnWidth)
						width = sheet.Workbook.LayoutUnitManager.ColumnWidthCalculator.GetLayoutWidth(sheet, columnIndex);
					else
						width = columnWidthCalculator.CalculateColumnWidth(sheet, columnIndex, cachedMaxDigitWidth, cachedMaxDigitWidthInPixels);
					// Only the enhanced width is scaled here; the other path is given digit widths
					// that the constructor already scaled.
					if (sheet.Workbook.CompatibilityOptions.EnhancedColumnWidth)
						width = (int)(width * scalingFactor);
					if (width > 0) {
						tile[itemIndex++] = new GridItem(columnIndex, width);
						tileExtent += width;
						if (itemIndex >= 32)
							break;
					}
				}
				tile.Trim(itemIndex);
				tile.Extent = tileExtent;
			}
		}
		public void EnsureRowsAreCalculated(GridItems items) {
			if (!PrepareTileRowOffsets(items.TileOffsets))
				return;
			CalculateDefaultGridRow();
		}
		public void EnsureRowsAreCalculated(int topRow, int bottomRow, GridItems items) {
			if (!PrepareTileRowOffsets(items.TileOffsets))
				return;
			CalculateGridRowsModelIndices(topRow, bottomRow, items);
		}
		void CalculateGridRowsModelIndices(int topRow, int bottomRow, GridItems items) {
			int firstTileIndex = items.GetTileIndex(topRow);
			int lastTileIndex = items.GetTileIndex(bottomRow);
			// Leading tiles that are already computed are skipped; later computed tiles in the
			// range are skipped inside CalculateGridRowsCore.
			for (; firstTileIndex <= lastTileIndex; firstTileIndex++)
				if (items[firstTileIndex] == null)
					break;
			if (firstTileIndex <= lastTileIndex)
				CalculateGridRows(firstTileIndex, lastTileIndex, items);
		}
		protected void CalculateDefaultGridRow() {
			if (cachedDefaultRowHeight >= 0)
				return;
			// The print layout manager stays disabled while heights are measured and is re-enabled
			// in finally even if measuring throws.
			sheet.Workbook.DisablePrintLayoutManager();
			try {
				if (sheet.Workbook.CompatibilityOptions.EnhancedRowHeight)
					cachedDefaultRowHeight = behaviour.ConvertUnit(rowHeightCalculator.GetLayoutHeight(sheet));
				else
					cachedDefaultRowHeight = behaviour.ConvertUnit(columnWidthCalculator.CalculateDefaultRowHeight(sheet));
				cachedDefaultRowHeight = (int)(cachedDefaultRowHeight * scalingFactor);
			} finally {
				sheet.Workbook.EnablePrintLayoutManager();
			}
		}
		public void CalculateGridRows(int topTileIndex, int bottomTileIndex, GridItems items) {
			sheet.Workbook.DisablePrintLayoutManager();
			try {
				CalculateDefaultGridRow();
				CalculateGridRowsCore(topTileIndex, bottomTileIndex, items);
			} finally {
				sheet.Workbook.EnablePrintLayoutManager();
			}
		}
		private void CalculateGridRowsCore(int topTileIndex, int bottomTileIndex, GridItems items) {
			int firstModelIndex = items.TileOffsets[topTileIndex];
			// The range ends just before the next tile's offset, or at the last visible row when
			// bottomTileIndex is the final tile.
			int lastModelIndex = bottomTileIndex + 1 >= items.TileOffsets.Count ? sheet.Rows.RowsVisibility.GetLastVisibleRowIndex() : items.TileOffsets[bottomTileIndex + 1] - 1;
			// Only rows that exist as Row objects are enumerated; nextExistingRow tracks the next
			// one, so every visible row before it takes the default height.
			IEnumerator<Row> existingRows = ((IRowCollectionGeneric<Row>)sheet.Rows).GetExistingRowsEnumerator(firstModelIndex, lastModelIndex);
			int nextExistingRow = GetNextExistingRowIndex(existingRows);
			TileGridItems tile = new TileGridItems(128);
			int itemIndex = 0;
			int tileIndex = topTileIndex;
			int minModelIndex = -1;
			foreach (int modelIndex in sheet.Rows.RowsVisibility.GetRowIndexEnumerable(firstModelIndex, lastModelIndex, true)) {
				// When the current tile is already computed, tileIndex moves on and minModelIndex
				// rises to that tile's offset, so rows belonging to computed tiles are skipped;
				// running past the last tile ends the method.
				while (items[tileIndex] != null) {
					tileIndex++;
					if (tileIndex >= items.TileOffsets.Count)
						return;
					minModelIndex = items.TileOffsets[tileIndex];
				}
				if (modelIndex < minModelIndex)
					continue;
				while (nextExistingRow < modelIndex) {
					nextExistingRow = GetNextExistingRowIndex(existingRows);
				}
				int height;
				if (modelIndex < nextExistingRow)
					height = cachedDefaultRowHeight;
				else {
					if (ProgressIndication != null)
						ProgressIndication.IncrementByTime();
					if (sheet.Workbook.CompatibilityOptions.EnhancedRowHeight)
						height = rowHeightCalculator.GetLayoutHeight(existingRows.Current);
					else
						height = columnWidthCalculator.CalculateRowHeight(sheet, existingRows.Current);
					// Existing rows are converted and scaled here, while the default height was
					// converted and scaled when it was cached.
					height = (int)(behaviour.ConvertUnit(height) * scalingFactor); 
					nextExistingRow = GetNextExistingRowIndex(existingRows);
				}
				tile[itemIndex++] = new GridItem(modelIndex, height);
				tile.Extent += height;
				if (itemIndex >= tile.Count) {
					items[tileIndex++] = tile;
					itemIndex = 0;
					tile = new TileGridItems(128);
				}
			}
			// A partly filled last tile is stored only if it got at least one item, then trimmed
			// to its item count.
			if (tile[0] != null)
				items[tileIndex] = tile;
			tile.Trim(itemIndex);
		}
		/// <summary>
		/// MaxRowCount is returned once the enumerator is exhausted; it is above every row index,
		/// so all remaining rows use the default height.
		/// </summary>
		protected int GetNextExistingRowIndex(IEnumerator<Row> existingRows) {
			if (existingRows.MoveNext())
				return existingRows.Current.RowIndex;
			else
				return IndicesChecker.MaxRowCount;
		}
	}
	#endregion
}
