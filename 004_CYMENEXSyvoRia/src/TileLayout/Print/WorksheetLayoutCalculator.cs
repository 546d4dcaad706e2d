/*
 * Lays out a worksheet for printing and cuts the result into pages. Calculate runs a fixed
 * sequence: it lays out the tiles of each print area while tracking the last model row, then
 * computes the page info, lays out the repeated area, computes the scale factor, builds the header
 * and footer at that scale, and finally splits the grid into pages. The page calculator and
 * drawing helper are created lazily and shared by every step. The columns field carries the column
 * interval of the area being laid out to the column-expansion overrides that run during layout.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Collections.Generic;
using System.Drawing;
using CYMENEX.SyvoRia.Model;
using CYMENEX.SyvoRia.PrintLayoutEngine;
using CYMENEX.SyvoRia.Layout.Export;
using CYMENEX.Office.Drawing;
using CYMENEX.Office.Utils;
using CYMENEX.Export.Xl;
namespace CYMENEX.SyvoRia.TileLayout.Print {
	public class WorksheetLayoutCalculator : TileLayoutCalculator<WorksheetLayout> {
		GridInterval columns;
		PageCalculator pageCalculator;
		ShapeCachedActualInfoHelper drawingHelper;
		public WorksheetLayoutCalculator(WorksheetLayout layout, FontCache fontCache) 
			: base(layout, new PrintingLayoutCalculatorBehaviour(layout)) {
		}
		/// <summary>
		/// True when the sheet defines its own print area; several overrides below behave
		/// differently in that case.
		/// </summary>
		public bool HasPrintArea { get { return PageCalculator.HasPrintArea; } }
		public CellRangeBase PrintRange { get { return PageCalculator.PrintRange; } }
		protected ShapeCachedActualInfoHelper DrawingHelper {
			get {
				if (drawingHelper == null)
					drawingHelper = CreateShapeCachedInfoHelper();
				return drawingHelper;
			}
		}
		protected override LayoutTileState AddedTileState {
			// With a print area, new tiles start as partially calculated; otherwise they start as
			// fully calculated. Only fully calculated tiles receive drawing boxes in
			// ApplyDrawingBox.
			get { return HasPrintArea ? LayoutTileState.CalculatingPartially : LayoutTileState.CalculatingFully; }
		}
		protected PageCalculator PageCalculator {
			get {
				if (pageCalculator == null)
					pageCalculator = CreatePageCalculator();
				return pageCalculator;
			}
		}
		protected virtual PageCalculator CreatePageCalculator() {
			// Reading DrawingHelper here creates it if needed, so the page calculator and this
			// class share the same helper.
			return new PageCalculator(Sheet, Layout.GridRows, Layout.GridColumns, GridCalculator, DrawingHelper, (int)Layout.CalculateBorderPadding());
		}
		protected virtual ShapeCachedActualInfoHelper CreateShapeCachedInfoHelper() {
			return new ShapeCachedActualInfoHelper(Layout.Worksheet, GridCalculator, Layout.GridRows, false);
		}
		protected override SyvoRia.Layout.RichTextCalculator CreateRichTextCalculator() { 
			return new SyvoRia.Layout.RichTextCalculator(DocumentModel, 1, SubstituteFontBuilder, DocumentModel.PrintLayoutUnitManager, DocumentModel.WordBreakProvider); 
		}
		protected override SyvoRia.Layout.TextAsRichTextCalculator CreateTextAsRichTextCalculator() { 
			return new SyvoRia.Layout.TextAsRichTextCalculator(DocumentModel, 1, DocumentModel.PrintLayoutUnitManager, DocumentModel.WordBreakProvider); 
		}
		protected override IDrawingBoxFactory CreateDrawingBoxFactory() {
			return new DrawingBoxFactory();
		}
		public bool PreparePrintRange() {
			// The print range is prepared only when the client bounds check passes.
			if (!PageCalculator.CheckClientBounds())
				return false;
			return PageCalculator.PreparePrintRange();
		}
		public virtual bool Calculate() {
			int lastRow;
			// Returns false without setting page info, header/footer or pages when no area yields
			// a non-empty grid range.
			if (!CalculateRanges(out lastRow))
				return false;
			Layout.PageInfo = PageCalculator.CalculatePageInfo(lastRow);
			CalculateRepeatedArea();
			// The header and footer calculator below takes this scale factor, so it must be set
			// first.
			Layout.ScaleFactor = PageCalculator.CalculateScalingFactor();
			HeaderFooterCalculator headerFooterCalculator = new HeaderFooterCalculator(Sheet, Layout.ScaleFactor, SubstituteFontBuilder);
			Layout.HeaderFooter = headerFooterCalculator.CalculateHeaderFooter(PageCalculator.PageInfoCalculator, Layout.PageInfo);
			CalculatePages();
			return true;
		}
		protected bool CalculateRanges(out int lastRow) {
			lastRow = -1;
			if (!GridCalculator.PrepareTileOffsets(Layout))
				return false;
			if (!HasPrintArea) {
				// Without a print area, grid columns are calculated only for the last tile offset.
				int index = Layout.GridColumns.TileOffsets.Count - 1;
				GridCalculator.CalculateGridColumns(index, index, Layout.GridColumns);
			}
			return CalculateTiles(ref lastRow);
		}
		protected virtual bool CalculateTiles(ref int lastRow) {
			bool calculated = false;
			foreach (CellRange range in PrintRange.GetAreasEnumerable()) {
				DocumentModel.EnsureOperationIsNotCancelled();
				// An area that maps to an empty grid range is skipped and does not count as
				// calculated.
				GridRange gridRange = PageCalculator.AddPrintRange(range);
				if (gridRange.IsEmpty)
					continue;
				calculated = true;
				// Kept in the field so ExpandColumnGridInterval can widen it while
				// Calculate(range) lays out this area.
				columns = gridRange.Columns;
				Calculate(range);
				// When the columns grew during layout and there is no print area, the page
				// calculator's last grid range is corrected to match.
				if (!HasPrintArea && columns.Extent > gridRange.Columns.Extent)
					PageCalculator.CorrectLastGridRange(columns, gridRange.Rows);
				// lastRow ends as the largest model row index over all areas, or -1 if none was
				// calculated.
				lastRow = Math.Max(lastRow, Layout.GridRows[gridRange.Rows.Last].ModelIndex);
			}
			return calculated;
		}
		protected override LayoutCoordinate GetMaxAvailableColumnPosition() {
			if (HasPrintArea)
				return base.GetMaxAvailableColumnPosition();
			// Without a print area, the limit is the end of the last tile interval, given as that
			// interval's index and its column count.
			int lastTileInterval = Layout.GridColumns.TileOffsets.Count - 1;
			int lastColumnCount = Layout.GridColumns[lastTileInterval].Count;
			return new LayoutCoordinate(lastTileInterval, lastColumnCount);
		}
		protected override void ExpandColumnGridInterval(LayoutCoordinate last) {
			LayoutCoordinate oldLast = columns.Last;
			if (oldLast < last) {
				// Steps one position past the old last column so its extent is not counted twice;
				// the added extent covers only the new columns up to last.
				oldLast.ShiftToCalculatedArea(1, Layout.GridColumns);
				int additionalExtent = Layout.GridColumns.GetExtent(oldLast, last);
				columns.Extend(last, additionalExtent);
			}
		}
		protected override LayoutCoordinate ExpandColumnGridIntervalToExistingCells(LayoutCoordinate rowPosition, LayoutCoordinate lastColumn) {
			// With a print area, the interval grows to the requested column. Without one, it grows
			// only when the column lies past the current end, and only as far as
			// CheckLastExistingCell allows. The possibly reduced column is returned to the caller.
			if (HasPrintArea)
				ExpandColumnGridInterval(lastColumn);
			else {
				if (columns.Last < lastColumn) {
					lastColumn = CheckLastExistingCell(rowPosition, lastColumn);
					ExpandColumnGridInterval(lastColumn);
				}
			}
			return lastColumn;
		}
		[SuppressMessage("Microsoft.Design", "CA1021")]
		protected override IEnumerable<IDrawingObject> ExpandDrawingObjects(CellRange range, ref int gridLeft, ref int gridTop, ref int gridRight, ref int gridBottom) {
			// Only with a print area do drawings widen the grid bounds: each drawing's from and to
			// anchor cells go to ExpandGrid. Cached infos are used when present; otherwise anchors
			// are computed for drawings that intersect the print range, with the repeated-area
			// ranges taken into account.
			if (HasPrintArea) {
				if (!DrawingHelper.HasCachedDrawingInfos) {
					PrintTileLayoutAreaCalculator calculator = new PrintTileLayoutAreaCalculator(Sheet, DrawingHelper);
					calculator.RepeatedAreaColumnRowRanges = RepeatedAreaRangeCalculator.GetColumnAndRowRanges(Sheet);
					foreach (AnchorPointPair pair in calculator.GetActualAnchorPointsOfDrawingsIntersectedWith(PrintRange)) {
						AnchorPoint from = pair.From;
						AnchorPoint to = pair.To;
						ExpandGrid(from.Col, from.Row, to.Col, to.Row, 
							ref gridLeft, ref gridTop, ref gridRight, ref gridBottom);
					}
				}
				else {
					foreach (DrawingObjectActualPrintInfo pair in DrawingHelper.GetCachedDrawingInfos()) {
						AnchorPointPair anchorPoints = pair.AnchorPoints;
						AnchorPoint from = anchorPoints.From;
						AnchorPoint to = anchorPoints.To;
						ExpandGrid(from.Col, from.Row, to.Col, to.Row,
							ref gridLeft, ref gridTop, ref gridRight, ref gridBottom);
					}
				}
			}
			// The helper is returned as the drawing object sequence whether or not the grid was
			// expanded.
			return DrawingHelper;
		}
		[SuppressMessage("Microsoft.Design", "CA1021")]
		protected override IEnumerable<CommentInfo> ExpandComments(CellRange range, ref int gridLeft, ref int gridTop, ref int gridRight, ref int gridBottom) {
			// Comments never widen the printed grid, and none are returned.
			return new List<CommentInfo>();
		}
		protected void CalculateRepeatedArea() {
			foreach (CellRange range in PageCalculator.RepeatedAreaCellRangeEnumerable())
				Calculate(range);
		}
		protected void CalculatePages() {
			foreach (PageGridIntervals pageIntervals in PageCalculator.CalculatePageIntervals()) {
				// Cancellation is checked once per set of page intervals.
				DocumentModel.EnsureOperationIsNotCancelled();
				IEnumerable<Page> pages = CalculatePages(pageIntervals);
				foreach (Page page in pages)
					Layout.Pages.Add(page);
			}
		}
		IEnumerable<Page> CalculatePages(PageGridIntervals pageIntervals) {
			// DownThenOver walks column intervals in the outer loop, so pages run down first; any
			// other order runs across first. With rows R1, R2 and columns C1, C2, N order gives
			// R1C1, R2C1, R1C2, R2C2, and Z order gives R1C1, R1C2, R2C1, R2C2.
			if (Sheet.PrintSetup.PagePrintOrder == PagePrintOrder.DownThenOver)
				return CalculatePagesInNOrder(pageIntervals, PageCalculator.PageInfo, Sheet.PrintSetup);
			return CalculatePagesInZOrder(pageIntervals, PageCalculator.PageInfo, Sheet.PrintSetup);
		}
		IEnumerable<Page> CalculatePagesInNOrder(PageGridIntervals pageIntervals, PageInfo printInfo, PrintSetup printSetup) {
			foreach (IGridInterval columnInterval in pageIntervals.ColumnIntervals) {
				foreach (IGridInterval rowInterval in pageIntervals.RowIntervals)
					yield return new Page(rowInterval, columnInterval, 
						CalculatePageLocation(rowInterval, columnInterval, printInfo, printSetup));
			}
		}
		IEnumerable<Page> CalculatePagesInZOrder(PageGridIntervals pageIntervals, PageInfo printInfo, PrintSetup printSetup) {
			foreach (IGridInterval rowInterval in pageIntervals.RowIntervals) {
				foreach (IGridInterval columnInterval in pageIntervals.ColumnIntervals) {
					yield return new Page(rowInterval, columnInterval, 
						CalculatePageLocation(rowInterval, columnInterval, printInfo, printSetup));
				}
			}
		}
		protected virtual Point CalculatePageLocation(IGridInterval rows, IGridInterval columns, PageInfo printInfo, PrintSetup printSetup) {
			// Centering covers the grid plus the headings. The heading size is added afterwards,
			// so page content starts after the headings whether or not it is centered.
			int x = printSetup.CenterHorizontally ? GetCenteredOffset(columns.Extent + printInfo.HeadingSize.Width, printInfo.ClientBounds.Width) : 0;
			int y = printSetup.CenterVertically ? GetCenteredOffset(rows.Extent + printInfo.HeadingSize.Height, printInfo.ClientBounds.Height) : 0;
			x += printInfo.HeadingSize.Width;
			y += printInfo.HeadingSize.Height;
			return new Point(x, y);
		}
		int GetCenteredOffset(int pageGridSize, int pageClientSize) {
			// Dividing by the scale factor brings the client size into grid units. Example: a
			// client width of 800 at scale 0.5 is 1600; a grid of 1000 plus headings of 40 gives
			// (1600 - 1040) / 2 = 280, and x becomes 320. Content larger than the client gives a
			// negative offset.
			return (int)Math.Round((pageClientSize / PageCalculator.ScaleFactor - pageGridSize) / 2f);
		}
		protected override bool CellTextCanOvercomeBoundsInPivot(PivotLayoutCellInfo pivotLayoutCellInfo, bool isRotated, bool alignmentChanged, XlHorizontalAlignment horizontal) {
			// Returns false only for a pivot cell whose alignment changed to right; in every other
			// case the text may overflow its bounds.
			return pivotLayoutCellInfo == null || !alignmentChanged || horizontal != XlHorizontalAlignment.Right;
		}
		protected override void RemoveEOLSymbols(LayoutCellTextFormat textFormat) {
			// Line breaks are removed only when the format has NoWrap set.
			if ((textFormat.StringFormat.FormatFlags & StringFormatFlags.NoWrap) != 0)
				textFormat.Text = SyvoRia.Layout.Engine.SingleLineTextHelper.RemoveEOLSymbols(textFormat.Text);
		}
		protected override void ApplyDrawingObjects() {
			// Only the helper's cached drawing infos are placed, and drawings rejected by
			// CanApplyDrawingObject are skipped.
			foreach (IDrawingActualPrintInfo drawingInfo in DrawingHelper.GetCachedDrawingInfos())
				if (CanApplyDrawingObject(drawingInfo.DrawingObject.DrawingObject))
					ApplyDrawingObject(drawingInfo);
		}
		protected virtual bool CanApplyDrawingObject(DrawingObject drawing) {
			return !drawing.Properties.Hidden;
		}
		void ApplyDrawingObject(IDrawingActualPrintInfo drawingInfo) {
			// Drawings without a box, or whose anchors map to an invalid or empty layout range,
			// are not placed.
			if (drawingInfo.DrawingBox == null)
				return;
			AnchorPointPair anchorPoints = drawingInfo.AnchorPoints;
			LayoutPositionRange layoutRange = GetLayoutPositionRange(anchorPoints.From, anchorPoints.To);
			if (!layoutRange.IsValid || layoutRange.IsEmpty)
				return;
			ApplyDrawingBox(drawingInfo, layoutRange.TopLeft, layoutRange.BottomRight);
		}
		void ApplyDrawingBox(IDrawingActualPrintInfo drawingInfo, LayoutPosition topLeft, LayoutPosition bottomRight) {
			SizeF size;
			// offsets is the drawing's position inside the top-left tile; size is not used here.
			Point offsets = Point.Round(GetDrawingLocation(topLeft, drawingInfo.AnchorPoints.From, out size));
			int offsetY = -offsets.Y;
			for (int rowTile = topLeft.TileY; rowTile <= bottomRight.TileY; ++rowTile) {
				int offsetX = -offsets.X;
				for (int columnTile = topLeft.TileX; columnTile <= bottomRight.TileX; ++columnTile) {
					LayoutTile tile = Layout.GetTile(rowTile, columnTile);
					// Each covered tile that exists and is fully calculated gets the drawing
					// offset relative to its own origin. Example: offsets.X of 30 and a first tile
					// 100 wide give 30 for that tile and -70 for the next, because the drawing
					// starts 70 units left of the next tile's origin.
					if (tile != null && tile.State == LayoutTileState.CalculatingFully)
						tile.DrawingBoxes.Add(new DrawingBoxReference(drawingInfo.DrawingBox, -offsetX, -offsetY));
					offsetX += Layout.GridColumns[columnTile].Extent;
				}
				offsetY += Layout.GridRows[rowTile].Extent;
			}
		}
	}
}
