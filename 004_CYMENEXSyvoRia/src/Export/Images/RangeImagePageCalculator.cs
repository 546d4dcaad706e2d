/*
 * Splits a worksheet range into image pages, building grid rows and columns through the
 * range-image grid calculator so each axis stops at its size limit. Row intervals also refresh
 * page info from the last row laid out, and pages are cut from the page size divided by the scale
 * factor.
 */
namespace CYMENEX.SyvoRia.Export.Images {
	using System;
	using System.Collections.Generic;
	using CYMENEX.SyvoRia.Model;
	using CYMENEX.SyvoRia.TileLayout;
	using CYMENEX.SyvoRia.TileLayout.Print;
	public class RangeImagePageCalculator : PageCalculator {
		public RangeImagePageCalculator(Worksheet sheet, GridItems gridRows, GridItems gridColumns, GridCalculator gridCalculator, ShapeCachedActualInfoHelper drawingHelper, int borderPadding, float scaleFactor)
			: base(sheet, gridRows, gridColumns, gridCalculator, drawingHelper, borderPadding) {
			this.ScaleFactor = scaleFactor;
		}
		protected new RangeImageGridCalculator GridCalculator { get { return (RangeImageGridCalculator)base.GridCalculator; } }
		/// <summary>
		/// Header width is computed for the given last row before the page info is read and stored.
		/// </summary>
		public override PageInfo CalculatePageInfo(int lastRow) {
			GridCalculator.PageInfoCalculator.CalculateHeaderWidth(lastRow);
			PageInfo = GridCalculator.PageInfoCalculator.GetPageInfo();
			return PageInfo;
		}
		protected override GridInterval CreateColumnGridInterval(CellRange range) {
			return CreateGridInterval(range.LeftColumnIndex, range.RightColumnIndex, GridColumns, GridCalculator.CalculateGridColumnsWithCorrection, GridCalculator.CorrectLastColumnIndex);
		}
		protected override GridInterval CreateRowGridInterval(CellRange range) {
			GridInterval interval = CreateGridInterval(range.TopRowIndex, range.BottomRowIndex, GridRows, GridCalculator.CalculateGridRowsWithCorrection, GridCalculator.CorrectLastRowIndex);
			// Keeps the header width matched to the last row that actually fits.
			this.CalculatePageInfo(GridRows[interval.Last].ModelIndex);
			return interval;
		}
		/// <summary>
		/// Tiles are built first so the correction they record is available. The interval is empty
		/// when no grid item lies at or after the first index or that item is past the end;
		/// otherwise the end is clamped by the correction.
		/// </summary>
		GridInterval CreateGridInterval(int firstModelIndex, int lastModelIndex, GridItems gridItems, CalculateGridItems calculateGridItems, CorrectLastModelIndex correctLastModelIndex) {
			calculateGridItems(gridItems.GetTileIndex(firstModelIndex), gridItems.GetTileIndex(lastModelIndex), gridItems);
			LayoutCoordinate first = gridItems.GetFarGridPosition(firstModelIndex);
			if (first.IsEmpty || gridItems[first].ModelIndex > lastModelIndex)
				return GridInterval.Empty;
			lastModelIndex = correctLastModelIndex(lastModelIndex);
			LayoutCoordinate last = gridItems.GetNearGridPosition(lastModelIndex);
			int extent = gridItems.GetExtent(first, last);
			return new GridInterval(first, last, extent);
		}
		protected override List<IGridInterval> CalculatePageIntervals(GridInterval interval, GridInterval repeatedInterval, GridItems gridItems, PageBreakCollection pageBreaks, int fitTo, int pageSize, int headerSize) {
			// Usable extent is the page size unscaled minus the header; a negative result lifts
			// the limit.
			int totalExtent = (int)Math.Round((double)pageSize / ScaleFactor) - headerSize;
			if (totalExtent < 0)
				totalExtent = int.MaxValue;
			// Truncation makes this true for factors rounding to 1.00 through 1.99, such as 1.37
			// or 0.996; 0.5 gives false.
			bool isNormalScale = (int)(Math.Round(ScaleFactor * 100) / 100d) == 1;
			IGridInterval currentInterval = null;
			List<IGridInterval> pageIntervals = new List<IGridInterval>();
			int calculatedExtent;
			if (repeatedInterval.Extent + interval.Extent <= totalExtent && isNormalScale) {
				int extent = gridItems[interval.First].Extent;
				currentInterval = CreatePageInterval(pageIntervals, interval.First, extent, gridItems, repeatedInterval);
				currentInterval.Extend(interval.Last, interval.Extent - extent);
				return pageIntervals;
			}
			// Starting full forces the first item to open a page, so currentInterval exists before
			// any Extend; overflowing sums also count as full.
			calculatedExtent = totalExtent;
			foreach (LayoutCoordinate position in gridItems.Positions(interval.First, interval.Last)) {
				GridItem item = gridItems[position];
				int extent = item.Extent;
				int extentCheck = calculatedExtent + extent;
				if (extentCheck < 0) extentCheck = int.MaxValue;
				if (extentCheck >= totalExtent) {
					currentInterval = CreatePageInterval(pageIntervals, position, extent, gridItems, repeatedInterval);
					calculatedExtent = currentInterval.Extent;
				}
				else {
					currentInterval.Extend(position, extent);
					calculatedExtent += extent;
				}
			}
			return pageIntervals;
		}
		delegate int CorrectLastModelIndex(int lastModelIndex);
	}
}
