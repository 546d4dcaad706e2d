/*
 * Splits a worksheet's print ranges into pages. Callers set PageInfo first (CheckClientBounds,
 * CalculatePageInfo), then resolve PrintRange and register grid ranges through AddPrintRange.
 * CalculatePageIntervals then builds the repeated area and the scale factor if needed, and cuts
 * each registered range into per-page column and row intervals. The scale is either the sheet's
 * fixed percentage or, in fit-to-page mode, the smallest per-range scale. On axes that must span
 * more than one page, that scale comes from a binary search over 10 to 100 percent. printRanges,
 * repeatedArea and ScaleFactor are shared state that persists across these calls.
 */
#region Using Directives

using CYMENEX.SyvoRia.Model;
using CYMENEX.SyvoRia.PrintLayoutEngine;
using CYMENEX.SyvoRia.Utils;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

#endregion

namespace CYMENEX.SyvoRia.TileLayout.Print {
	#region PageCalculator
	public class PageCalculator {
		public const float HundredPercent = 100.0f;
		const float DefaultScaleFactor = 1.0f;
		/// <summary>
		/// Scale limits in whole percent. Rounding and the fit-to-page search never go below 10.
		/// </summary>
		const int MinumumScale = 10;
		const int MaximumScale = 100;
		/// <summary>
		/// Grid columns and rows printed again on every page. It is only meaningful once
		/// repeatedAreaCalculated is true.
		/// </summary>
		GridRange repeatedArea;
		readonly List<GridRange> printRanges = new List<GridRange>();
		bool repeatedAreaCalculated = false;
		public PageCalculator(Worksheet sheet, GridItems gridRows, GridItems gridColumns,
			GridCalculator gridCalculator, ShapeCachedActualInfoHelper drawingHelper, int borderPadding) {
			this.Sheet = sheet;
			this.GridRows = gridRows;
			this.GridColumns = gridColumns;
			this.GridCalculator = gridCalculator;
			this.BorderPadding = borderPadding;
			// -1 marks the scale as not yet computed. PrepareRepeatedAreaAndScaleFactor
			// recalculates any value <= 0.
			this.ScaleFactor = -1;			
			this.DrawingHelper = drawingHelper;
			this.PageInfoCalculator = new PageInfoCalculator(this.Sheet);
		}
		protected Worksheet Sheet { get; }
		protected GridItems GridRows { get; }
		protected GridItems GridColumns { get; }
		protected GridCalculator GridCalculator { get; }
		public float ScaleFactor { get; protected set; }
		public PageInfo PageInfo { get; protected set; }
		protected ShapeCachedActualInfoHelper DrawingHelper { get; }
		public PageInfoCalculator PageInfoCalculator { get; }
		public bool HasPrintArea { get; set; }
		public CellRangeBase PrintRange { get; set; }
		int BorderPadding { get; }
		/// <summary>
		/// PageInfo is replaced even when the result is false, so it always reflects the latest
		/// print setup.
		/// </summary>
		public bool CheckClientBounds() {
			PageInfo = PageInfoCalculator.Calculate();
			return PageInfo.ClientBounds.Width > 0 && PageInfo.ClientBounds.Height > 0;
		}
		/// <summary>
		/// Keeps the known page size and client bounds and recomputes only the heading size for
		/// lastRow. A full calculation runs only when either is empty, which includes the default
		/// PageInfo struct.
		/// </summary>
		public virtual PageInfo CalculatePageInfo(int lastRow) {
			PageInfo newPageInfo;
			if (!PageInfo.Size.IsEmpty && !PageInfo.ClientBounds.IsEmpty)
				newPageInfo = new PageInfo(PageInfo.Size, PageInfoCalculator.GetHeaderSize(lastRow), PageInfo.ClientBounds);
			else
				newPageInfo = PageInfoCalculator.Calculate(lastRow);
			PageInfo = newPageInfo;
			return PageInfo;
		}
		/// <summary>
		/// A sheet with no rows and no drawings prints only an explicitly defined area. Otherwise,
		/// a missing defined area is replaced by CalculateWithoutDefinedName, and a defined area
		/// has the repeated column/row ranges handed to the calculator before interval ranges are
		/// excluded. Returns false when no range results.
		/// </summary>
		public bool PreparePrintRange() {
			PrintTileLayoutAreaCalculator calculator = new PrintTileLayoutAreaCalculator(Sheet, DrawingHelper);
			CellRangeBase definedRange = calculator.GetActualPrintArea();
			if(Sheet.Rows.IsEmpty && !(Sheet.DrawingObjects.Count > 0)) {
				if(definedRange == null) return false;
				HasPrintArea = true;
				PrintRange = calculator.ExcludeCellIntervalRangesFromPrintArea(definedRange, false);
			} else {
				if(definedRange == null)
					PrintRange = calculator.CalculateWithoutDefinedName(false);
				else {
					HasPrintArea = true;
					calculator.RepeatedAreaColumnRowRanges = RepeatedAreaRangeCalculator.GetColumnAndRowRanges(Sheet);
					PrintRange = calculator.ExcludeCellIntervalRangesFromPrintArea(definedRange, false);
				}
			}
			return PrintRange != null;
		}
		/// <summary>
		/// Maps a model cell range onto grid intervals and registers it. If either axis contains no
		/// grid items, GridRange.Empty is returned and nothing is added.
		/// </summary>
		public GridRange AddPrintRange(CellRange range) {
			GridInterval rowInterval = CreateRowGridInterval(range);
			GridInterval columnInterval = CreateColumnGridInterval(range);
			if (columnInterval.IsEmpty || rowInterval.IsEmpty)
				return GridRange.Empty;
			GridRange result = new GridRange(columnInterval, rowInterval);
			printRanges.Add(result);
			return result;
		}
		/// <summary>
		/// Overwrites the most recently added range. With no ranges added, the index is -1 and the
		/// list throws.
		/// </summary>
		public void CorrectLastGridRange(GridInterval columns, GridInterval rows) {
			printRanges[printRanges.Count - 1] = new GridRange(columns, rows);
		}
		public void ClearPrintRanges() {
			printRanges.Clear();
		}
		protected virtual GridInterval CreateRowGridInterval(CellRange range) {
			return CreateGridInterval(range.TopRowIndex, range.BottomRowIndex,
				GridRows, new CalculateGridItems(GridCalculator.CalculateGridRows));
		}
		protected virtual GridInterval CreateColumnGridInterval(CellRange range) {
			return CreateGridInterval(range.LeftColumnIndex, range.RightColumnIndex,
				GridColumns, new CalculateGridItems(GridCalculator.CalculateGridColumns));
		}
		/// <summary>
		/// Makes sure grid items are calculated for the tiles covering both model indices before
		/// positions are looked up.
		/// </summary>
		GridInterval CreateGridInterval(int firstModelIndex, int lastModelIndex, GridItems gridItems, CalculateGridItems calculateGridItems) {
			calculateGridItems(gridItems.GetTileIndex(firstModelIndex), gridItems.GetTileIndex(lastModelIndex), gridItems);
			LayoutCoordinate firstPosition = gridItems.GetFarGridPosition(firstModelIndex);
			// No start position, or a start item whose model index is already beyond
			// lastModelIndex, means no grid item lies inside the range.
			if (firstPosition.IsEmpty || gridItems[firstPosition].ModelIndex > lastModelIndex)
				return GridInterval.Empty;
			LayoutCoordinate lastPosition = gridItems.GetNearGridPosition(lastModelIndex);
			int extent = gridItems.GetExtent(firstPosition, lastPosition);
			return new GridInterval(firstPosition, lastPosition, extent);
		}
		/// <summary>
		/// For each print range, yields the cell blocks repeated beside or above it. If the range
		/// starts right of the repeated columns, it yields those columns over the range's rows. If
		/// it starts below the repeated rows, it yields those rows over the range's columns. The
		/// far edge is clipped to the range's own end.
		/// </summary>
		public IEnumerable<CellRange> RepeatedAreaCellRangeEnumerable() {
			if (!repeatedAreaCalculated)
				CreateRepeatedArea();
			foreach (GridRange range in printRanges) {
				if (!repeatedArea.Columns.IsEmpty && repeatedArea.Columns.First < range.Columns.First) {
					int left, top, right, bottom;
					left = GridColumns[repeatedArea.Columns.First].ModelIndex;
					top = GridRows[range.Rows.First].ModelIndex;
					right = Math.Min(GridColumns[repeatedArea.Columns.Last].ModelIndex, GridColumns[range.Columns.Last].ModelIndex);
					bottom = GridRows[range.Rows.Last].ModelIndex;
					yield return new CellRange(Sheet, left, top, right, bottom);
				}
				if (!repeatedArea.Rows.IsEmpty && repeatedArea.Rows.First < range.Rows.First) {
					int left, top, right, bottom;
					left = GridColumns[range.Columns.First].ModelIndex;
					top = GridRows[repeatedArea.Rows.First].ModelIndex;
					right = GridColumns[range.Columns.Last].ModelIndex;
					bottom = Math.Min(GridRows[repeatedArea.Rows.Last].ModelIndex, GridRows[range.Rows.Last].ModelIndex); ;
					yield return new CellRange(Sheet, left, top, right, bottom);
				}
			}
		}
		/// <summary>
		/// ranges[0] holds the repeated columns and ranges[1] the repeated rows. A null entry gives
		/// an empty interval on that axis.
		/// </summary>
		protected void CreateRepeatedArea() {
			CellIntervalRange[] ranges = RepeatedAreaRangeCalculator.GetColumnAndRowRanges(Sheet);
			CellIntervalRange columnsRange = ranges[0];
			GridInterval columnInterval = columnsRange == null ? GridInterval.Empty : CreateGridInterval(
				columnsRange.LeftColumnIndex, columnsRange.RightColumnIndex, GridColumns,
				new CalculateGridItems(GridCalculator.CalculateGridColumns));
			CellIntervalRange rowsRange = ranges[1];
			GridInterval rowInterval = rowsRange == null ? GridInterval.Empty : CreateGridInterval(
				rowsRange.TopRowIndex, rowsRange.BottomRowIndex, GridRows,
				new CalculateGridItems(GridCalculator.CalculateGridRows));
			this.repeatedArea = new GridRange(columnInterval, rowInterval);
			this.repeatedAreaCalculated = true;
		}
		/// <summary>
		/// Without fit-to-page, the scale is the sheet's percent over 100 (75 gives 0.75), and a
		/// non-positive percent becomes 10. With fit-to-page, it is the minimum over all registered
		/// ranges starting from 1.0, so no ranges leaves 1.0. Needs PageInfo already set.
		/// </summary>
		public float CalculateScalingFactor() {
			if (!Sheet.PrintSetup.FitToPage) {
				this.ScaleFactor = (float)((Sheet.PrintSetup.Scale > 0) ? Sheet.PrintSetup.Scale : MinumumScale) / HundredPercent;
			} else {
				ScaleFactor = DefaultScaleFactor;
				// Rebuilt unconditionally so the repeated area matches the current grid items.
				CreateRepeatedArea();
				foreach (GridRange range in printRanges)
					ScaleFactor = Math.Min(ScaleFactor, this.CalculateScalingFactor(range, repeatedArea));
			}
			return ScaleFactor;
		}
		/// <summary>
		/// Each axis is first estimated as page size over content size (range, repeated area,
		/// heading, padding), capped at 1 and floored to whole percent. For example, a page 800
		/// wide with content 1000 wide gives 0.8. An axis whose FitTo exceeds 1 is then refined by
		/// the pagination search.
		/// </summary>
		float CalculateScalingFactor(GridRange range, GridRange repeatedArea) {
			Size headingSize = this.PageInfo.HeadingSize;
			Size pageSize = this.PageInfo.ClientBounds.Size;
			int width = range.Columns.Extent + repeatedArea.Columns.Extent + headingSize.Width + BorderPadding;
			int height = range.Rows.Extent + repeatedArea.Rows.Extent + headingSize.Height + BorderPadding;
			float scaleByWidth = RoundScaleFactor(Math.Min((float)pageSize.Width / width, DefaultScaleFactor));
			float scaleByHeight = RoundScaleFactor(Math.Min((float)pageSize.Height / height, DefaultScaleFactor));
			PrintSetup printSetup = Sheet.PrintSetup;
			if (printSetup.FitToWidth == 1 && printSetup.FitToHeight == 1)
				return Math.Min(scaleByWidth, scaleByHeight);
			if (printSetup.FitToWidth > 1)
				scaleByWidth = CalculateScalingFactor(range.Columns, repeatedArea.Columns, GridColumns, headingSize.Width, pageSize.Width, BorderPadding, printSetup.FitToWidth);
			if (printSetup.FitToHeight > 1)
				scaleByHeight = CalculateScalingFactor(range.Rows, repeatedArea.Rows, GridRows, headingSize.Height, pageSize.Height, BorderPadding, printSetup.FitToHeight);
			return GetScalingFactor();
			// A FitTo of 0 leaves that axis unconstrained, so only the other axis counts. Height
			// is tested first, so when both are 0 the width scale is returned.
			float GetScalingFactor() {
				if (printSetup.FitToHeight == 0)
					return scaleByWidth;
				if (printSetup.FitToWidth == 0)
					return scaleByHeight;
				return Math.Min(scaleByWidth, scaleByHeight);
			}
		}
		/// <summary>
		/// Returns 1 if everything fits on one page at full size. Otherwise it searches 10..100
		/// percent for a scale that gives exactly pageCount pages with no free space on the last
		/// one. Every page starts with the heading, repeated items and padding already used.
		/// </summary>
		float CalculateScalingFactor(GridInterval interval, GridInterval repeatedInterval, GridItems gridItems, int headerSize, int pageSize, int borderPadding, int pageCount) {
			if (headerSize + repeatedInterval.Extent + interval.Extent + borderPadding <= pageSize)
				return DefaultScaleFactor;
			int intervalPageSize = headerSize + repeatedInterval.Extent + borderPadding;
			PaginationResult foundResult = null;
			int firstPossibleScale = MinumumScale;
			int lastPossibleScale = MaximumScale;
			while (firstPossibleScale <= lastPossibleScale) {
				// Midpoint of the remaining percent range; the first probe over 10..100 is 55.
				int possibleScale = firstPossibleScale + ((lastPossibleScale - firstPossibleScale) >> 1);
				PaginationResult result = Paginate(interval, gridItems, pageSize, intervalPageSize, possibleScale);
				int searchDirection = GetSearchDirection(result, pageCount);
				if (searchDirection == 0)
					return result.Scale / HundredPercent;
				if (searchDirection > 0)
					firstPossibleScale = possibleScale + 1;
				else
					lastPossibleScale = possibleScale - 1;
				// Keeps the last probe, which sits next to the point where the search bounds
				// crossed.
				foundResult = result;
			}
			if (foundResult == null)
				return DefaultScaleFactor;
			// If the last probe overflowed or faulted, go one percent lower (never below 10).
			if (foundResult.Fault || foundResult.PageCount > pageCount)
				return Math.Max(MinumumScale, foundResult.Scale - 1) / HundredPercent;
			return foundResult.Scale / HundredPercent;
		}
		/// <summary>
		/// Truncates to whole percent and clamps at 10. For example, 0.347 becomes 34, which is
		/// 0.34, and 0.05 becomes 0.10.
		/// </summary>
		float RoundScaleFactor(float scaleFactor) {
			int scaleFactorPercent = (int)(scaleFactor * HundredPercent);
			int limitedPercent = Math.Max(MinumumScale, scaleFactorPercent);
			return limitedPercent / HundredPercent;
		}
		PaginationResult Paginate(GridInterval interval, GridItems gridItems,
			int pageSize, int additionalExtent, int scale) {
			// Enlarges the page to unscaled units, so a page of 500 at 50 percent holds 1000 units
			// of items.
			int currentSize = pageSize * MaximumScale / scale;
			PaginationResult result = new PaginationResult { Scale = scale };
			int itemsExtent = additionalExtent;
			foreach (GridItem gridItem in gridItems.Items(interval.First, interval.Last)) {
				int extent = gridItem.Extent;
				// A single item larger than a whole page can never fit at this scale, so paging
				// stops with a fault.
				if (extent > currentSize) {
					result.Fault = true;
					break;
				}
				if (itemsExtent + extent > currentSize) {
					// FreeSpace records the unused space of the page being closed, converted back
					// to scaled units.
					result.FreeSpace = (currentSize - itemsExtent) * scale / MaximumScale;
					itemsExtent = extent + additionalExtent;
					result.PageCount++;
				}
				else {
					itemsExtent += extent;
				}
			}
			// itemsExtent starts at additionalExtent, so when that is positive the final page is
			// counted even with no items.
			if (itemsExtent > 0) {
				result.FreeSpace = (currentSize - itemsExtent) * scale / MaximumScale;
				result.PageCount++;
			}
			return result;
		}
		/// <summary>
		/// -1 means too many pages or an oversized item, so try a smaller scale. 1 means fewer
		/// pages or spare room, so a larger scale may fit. 0 means the exact page count with a full
		/// last page.
		/// </summary>
		static int GetSearchDirection(PaginationResult result, int fitToPages) {
			if (result.Fault || result.PageCount > fitToPages)
				return -1;
			if (result.PageCount < fitToPages || result.FreeSpace > 0)
				return 1;
			return 0;
		}
		/// <summary>
		/// Deferred: the repeated area and scale are prepared only when enumeration starts.
		/// </summary>
		public IEnumerable<PageGridIntervals> CalculatePageIntervals() {
			PrepareRepeatedAreaAndScaleFactor();
			foreach (GridRange range in printRanges)
				yield return CalculatePageIntervals(range, repeatedArea);
		}
		void PrepareRepeatedAreaAndScaleFactor() {
			if (!repeatedAreaCalculated)
				CreateRepeatedArea();
			if (ScaleFactor <= 0)
				CalculateScalingFactor();
		}
		/// <summary>
		/// The list built from columns is passed as the second constructor argument and the list
		/// built from rows as the first.
		/// </summary>
		PageGridIntervals CalculatePageIntervals(GridRange range, GridRange repearedArea) {
			List<IGridInterval> rowIntervals =
				CalculatePageIntervals(range.Columns, repearedArea.Columns, GridColumns, Sheet.ColumnBreaks,
				Sheet.PrintSetup.FitToWidth, this.PageInfo.ClientBounds.Width, this.PageInfo.HeadingSize.Width);
			List<IGridInterval> columnIntervals =
				CalculatePageIntervals(range.Rows, repearedArea.Rows, GridRows, Sheet.RowBreaks,
				Sheet.PrintSetup.FitToHeight, this.PageInfo.ClientBounds.Height, this.PageInfo.HeadingSize.Height);
			return new PageGridIntervals(columnIntervals, rowIntervals);
		}
		protected virtual List<IGridInterval> CalculatePageIntervals(GridInterval interval, GridInterval repeatedInterval,
			GridItems gridItems, PageBreakCollection pageBreaks, int fitTo, int pageSize, int headerSize) {
			// Available length in unscaled units. For example, a page of 800 at scale 0.8 gives
			// 1000, minus heading and padding.
			int resultPageSize = (int)(Math.Round((double)pageSize / this.ScaleFactor)) - headerSize - this.BorderPadding;
			// Integer division makes this true only at 100 percent or more: 1.0 gives 100/100 = 1,
			// while 0.95 gives 95/100 = 0.
			bool skipScalingColumns = ((int)(Math.Round(this.ScaleFactor * HundredPercent)) / 100) == 1;
			// Manual breaks apply only when not fitting to page or when this axis has fitTo 0.
			// int.MaxValue means no pending break.
			int pageBreakPosition = ((!Sheet.PrintSetup.FitToPage || fitTo == 0) && pageBreaks.Count != 0) ? pageBreaks[0] : int.MaxValue;
			int currentPageBreakIndex = 0;
			IGridInterval lastPageInterval = null;
			List<IGridInterval> result = new List<IGridInterval>();
			// Fast path: the whole interval fits at full scale with no breaks, so one interval
			// starts at the first item and is extended to the last.
			if (repeatedInterval.Extent + interval.Extent <= resultPageSize && skipScalingColumns && pageBreakPosition == int.MaxValue) {
				int itemsExtent = gridItems[interval.First].Extent;
				lastPageInterval = this.CreatePageInterval(result, interval.First, itemsExtent, gridItems, repeatedInterval);
				lastPageInterval.Extend(interval.Last, interval.Extent - itemsExtent);
			} else {
				// Starting at a full page forces a new page at the first item.
				int positionsextent = resultPageSize;
				foreach (LayoutCoordinate position in gridItems.Positions(interval.First, interval.Last)) {
					GridItem gridItem = gridItems[position];
					int itemExtent = gridItem.Extent;
					// A new page starts when the item would overflow or when a break is at or
					// before its model index. The new extent includes any repeated prefix.
					if (positionsextent + itemExtent > resultPageSize || pageBreakPosition <= gridItem.ModelIndex) {
						lastPageInterval = this.CreatePageInterval(result, position, itemExtent, gridItems, repeatedInterval);
						positionsextent = lastPageInterval.Extent;
						// Moves past every break already reached, so several breaks before one
						// item start only one page.
						while(pageBreakPosition <= gridItem.ModelIndex) {
							currentPageBreakIndex++;
							if (currentPageBreakIndex == pageBreaks.Count)
								pageBreakPosition = int.MaxValue;
							else
								pageBreakPosition = pageBreaks[currentPageBreakIndex];
						}
					} else {
						lastPageInterval.Extend(position, itemExtent);
						positionsextent += itemExtent;
					}
				}
			}
			return result;
		}
		/// <summary>
		/// When the repeated interval starts before the item and still covers it, the page starts
		/// at the repeated start as a plain interval. When the item lies past the repeated
		/// interval, that interval is prefixed to the page. Otherwise the page holds only the item.
		/// </summary>
		protected IGridInterval CreatePageInterval(List<IGridInterval> result, LayoutCoordinate itemPosition, int itemExtent, GridItems gridItems, GridInterval repeatedInterval) {
			IGridInterval lastPageInterval;
			if(!repeatedInterval.IsEmpty && repeatedInterval.First < itemPosition)
				if(repeatedInterval.Last >= itemPosition)
					lastPageInterval = new GridInterval(repeatedInterval.First, itemPosition, gridItems.GetExtent(repeatedInterval.First, itemPosition));
				else
					lastPageInterval = new RepeatedGridInterval(repeatedInterval, new GridInterval(itemPosition, itemPosition, itemExtent));
			else
				lastPageInterval = new GridInterval(itemPosition, itemPosition, itemExtent);
			result.Add(lastPageInterval);
			return lastPageInterval;
		}
	}
	#endregion
}
