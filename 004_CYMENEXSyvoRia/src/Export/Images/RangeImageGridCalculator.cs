/*
 * Lays out rows and columns for a cell range rendered as an image, stopping once the scaled image
 * side would reach a pixel limit. The row pass sums row heights into shared state and records the
 * last row that fits. The column pass reads that sum to choose a full or halved width limit, so
 * its result depends on whether rows were measured first. The Correct methods then clamp a
 * requested last index to the recorded one.
 */
namespace CYMENEX.SyvoRia.Export.Images {
	using System;
	using System.Collections.Generic;
	using CYMENEX.SyvoRia.Model;
	using CYMENEX.SyvoRia.TileLayout;
	using CYMENEX.SyvoRia.TileLayout.Print;
	using CYMENEX.SyvoRia.Utils;
	public class RangeImageGridCalculator : GridCalculator {
		const int imagePadding = 1;
		readonly RangeImagePageInfoCalculator pageInfoCalculator;
		readonly int maxExtent;
		readonly float scalingFactor;
		readonly float resolution;
		readonly bool displayAsScreen;
		/// <summary>
		/// Total of row heights measured by every row pass on this instance; it is only ever
		/// increased.
		/// </summary>
		int rowsTotalExtent = 0;
		public RangeImageGridCalculator(Worksheet sheet, float scalingFactor, float resolution, bool printHeadings, bool displayAsScreen, ILayoutCalculatorBehaviour behaviour)
			: base(sheet, 1, behaviour) {
			// Off screen the resolution is fixed at 96, whatever the argument.
			this.resolution = displayAsScreen ? resolution : 96;
			this.pageInfoCalculator = new RangeImagePageInfoCalculator(sheet, printHeadings);
			this.displayAsScreen = displayAsScreen;
			// Limit for one image side: 10000 pixels on screen, 32600 otherwise.
			this.maxExtent = sheet.Workbook.LayoutUnitConverter.PixelsToLayoutUnits(displayAsScreen ? 10000 : 32600, this.resolution);
			this.scalingFactor = scalingFactor;
		}
		public int CorrectedLastColumnIndex { get; private set; }
		public int CorrectedLastRowIndex { get; private set; }
		public RangeImagePageInfoCalculator PageInfoCalculator { get { return pageInfoCalculator; } }
		int GetMaxColumnExtent() {
			float heightdInLayoutUnits = GetImageHeightInLayoutUnits(rowsTotalExtent);
			// Columns get half the limit once the image height reaches the threshold, which is the
			// full limit on screen and half of it otherwise.
			return heightdInLayoutUnits >= (displayAsScreen ? this.maxExtent : this.maxExtent / 2) ? this.maxExtent / 2 : maxExtent;
		}
		/// <summary>
		/// Fills each empty tile slot in the range with up to 32 columns of positive width. The
		/// first column that brings the scaled width to the limit is left out, the last kept column
		/// is recorded and measuring stops.
		/// </summary>
		public void CalculateGridColumnsWithCorrection(int leftTileIndex, int rightTileIndex, GridItems items) {
			int columnsTotalExtent = 0;
			int maxColumnExtent = GetMaxColumnExtent();
			for (int i = leftTileIndex; i <= rightTileIndex; i++) {
				if (items[i] != null)
					continue;
				TileGridItems tile = new TileGridItems(32);
				items[i] = tile;
				int counter = 0;
				int tileExtent = 0;
				for (int colIndex = items.TileOffsets[i]; colIndex < IndicesChecker.MaxColumnCount; colIndex++) {
					int columnWidth = Sheet.Workbook.CompatibilityOptions.EnhancedColumnWidth ? Sheet.Workbook.LayoutUnitManager.ColumnWidthCalculator.GetLayoutWidth(Sheet, colIndex) : ColumnWidthCalculator.CalculateColumnWidth(Sheet, colIndex, CachedMaxDigitWidth, CachedMaxDigitWidthInPixels);
					if (columnWidth <= 0)
						continue;
					columnsTotalExtent += columnWidth;
					if (GetImageWidthInLayoutUnits(columnsTotalExtent) >= maxColumnExtent) {
						// No column fit in this tile, so its slot is cleared and the previous
						// tile's last column is recorded.
						if (counter == 0) {
							CorrectedLastColumnIndex = items[i - 1].LastModelIndex;
							items[i] = null;
						} else {
							CorrectedLastColumnIndex = tile[counter - 1].ModelIndex;
							tile.Trim(counter);
							tile.Extent = tileExtent;
						}
						return;
					}
					tile[counter++] = new GridItem(colIndex, columnWidth);
					tileExtent += columnWidth;
					if (counter >= 32)
						break;
				}
				tile.Trim(counter);
				tile.Extent = tileExtent;
			}
		}
		/// <summary>
		/// Print layout management stays off while measuring and is restored in finally even on
		/// failure. The default row height is cached first for rows without a stored row object.
		/// </summary>
		public void CalculateGridRowsWithCorrection(int topTileIndex, int bottomTileIndex, GridItems items) {
			Sheet.Workbook.DisablePrintLayoutManager();
			try {
				CalculateDefaultGridRow();
				CalculateGridRowsWithCorrectionCore(topTileIndex, bottomTileIndex, items);
			}
			finally {
				Sheet.Workbook.EnablePrintLayoutManager();
			}
		}
		/// <summary>
		/// Spans from the top tile's first row to the row before the next tile's offset, or to the
		/// last visible row for the final tile. Existing tiles are skipped, and new ones hold 128
		/// rows.
		/// </summary>
		void CalculateGridRowsWithCorrectionCore(int topTileIndex, int bottomTileIndex, GridItems items) {
			int firstRowInTileIndex = items.TileOffsets[topTileIndex];
			int lastRowInTileIndex = bottomTileIndex + 1 >= items.TileOffsets.Count ? Sheet.Rows.RowsVisibility.GetLastVisibleRowIndex() : items.TileOffsets[bottomTileIndex + 1] - 1;
			IEnumerator<Row> enumerator = ((IRowCollectionGeneric<Row>)Sheet.Rows).GetExistingRowsEnumerator(firstRowInTileIndex, lastRowInTileIndex);
			int nextRowIndex = GetNextExistingRowIndex(enumerator);
			TileGridItems currentTile = new TileGridItems(128);
			int i = topTileIndex;
			int counter = 0;
			int currenstTileFirstRowIndex = -1;
			foreach (int rowIndex in Sheet.Rows.RowsVisibility.GetRowIndexEnumerable(firstRowInTileIndex, lastRowInTileIndex, true)) {
				while (items[i] != null) {
					i++;
					if (i >= items.TileOffsets.Count)
						return;
					currenstTileFirstRowIndex = items.TileOffsets[i];
				}
				if (rowIndex < currenstTileFirstRowIndex) {
					 continue;
				}
				// Stored rows are merged by index; an index below the next stored one has no row
				// object and takes the default height.
				while (nextRowIndex < rowIndex)
					nextRowIndex = GetNextExistingRowIndex(enumerator);
				int rowHeight;
				if (rowIndex < nextRowIndex) {
					rowHeight = CachedDefaultRowHeight;
				} else {
					rowHeight = Sheet.Workbook.CompatibilityOptions.EnhancedRowHeight ? RowHeightCalculator.GetLayoutHeight(enumerator.Current) : ColumnWidthCalculator.CalculateRowHeight(Sheet, enumerator.Current);
					rowHeight = Behaviour.ConvertUnit(rowHeight);
					nextRowIndex = GetNextExistingRowIndex(enumerator);
				}
				rowsTotalExtent += rowHeight;
				// Rows use the full limit. The crossing row is dropped; a partly filled tile is
				// stored trimmed, otherwise the previous tile's last row is recorded.
				if (GetImageHeightInLayoutUnits(rowsTotalExtent) >= maxExtent) {
					if (currentTile[0] != null) {
						items[i] = currentTile;
						currentTile.Trim(counter);
						CorrectedLastRowIndex = currentTile.LastModelIndex;
					}
					else
						CorrectedLastRowIndex = items[i - 1].LastModelIndex;
					return;
				}
				currentTile[counter++] = new GridItem(rowIndex, rowHeight);
				currentTile.Extent += rowHeight;
				if (counter < currentTile.Count)
					continue;
				items[i++] = currentTile;
				counter = 0;
				currentTile = new TileGridItems(128);
			}
			if (currentTile[0] != null)
				items[i] = currentTile;
			currentTile.Trim(counter);
		}
		public static int GetImagePaddingInLayoutUnits(DocumentModel documentModel, float resolution) {
			return documentModel.LayoutUnitConverter.PixelsToLayoutUnits(imagePadding, resolution);
		}
		public static float GetImageSizeInLayoutUnits(DocumentModel documentModel, int size, int headerSize, float scalingFactor, float resolution) {
			return GetImageSizeInLayoutUnits(documentModel, size, headerSize, scalingFactor, resolution, true);
		}
		/// <summary>
		/// The size is (content + header + three paddings) × scale; with 1000 content, 40 header, 3
		/// units per padding and scale 0.5 it is (1000 + 40 + 9) × 0.5 = 524.5.
		/// </summary>
		public static float GetImageSizeInLayoutUnits(DocumentModel documentModel, int size, int headerSize, float scalingFactor, float resolution, bool addPaddings) {
			int sizeWithPadding = size + headerSize;
			if (addPaddings)
				sizeWithPadding += 3 * GetImagePaddingInLayoutUnits(documentModel, resolution);
			return sizeWithPadding * scalingFactor;
		}
		float GetImageWidthInLayoutUnits(int columnsTotalExtent) {
			return RangeImageGridCalculator.GetImageSizeInLayoutUnits(Sheet.Workbook, columnsTotalExtent, pageInfoCalculator.HeaderWidth, this.scalingFactor, this.resolution);
		}
		float GetImageHeightInLayoutUnits(int rowsTotalExtent) {
			return RangeImageGridCalculator.GetImageSizeInLayoutUnits(Sheet.Workbook, rowsTotalExtent, pageInfoCalculator.HeaderHeight, this.scalingFactor, this.resolution);
		}
		/// <summary>
		/// Uses the recorded row only if it is positive and below the request: a request of 500
		/// with 120 recorded gives 120, while an unset 0 leaves 500.
		/// </summary>
		public int CorrectLastRowIndex(int lastIndex) {
			if (CorrectedLastRowIndex > 0 && CorrectedLastRowIndex < lastIndex)
				return CorrectedLastRowIndex;
			return lastIndex;
		}
		public int CorrectLastColumnIndex(int lastIndex) {
			if (CorrectedLastColumnIndex > 0 && CorrectedLastColumnIndex < lastIndex)
				return CorrectedLastColumnIndex;
			return lastIndex;
		}
	}
}
