/*
 * Lays out the normal worksheet view. It computes the row dimension and then the column dimension,
 * because the row header width depends on the last visible row. From these it builds up to four
 * frozen and unfrozen panes and merges panes that have no visible cells between them. It then
 * computes scroll info, group outlines and headers, lays out each pane's cells with its drawing
 * and comment boxes, and finally calls the page-break hook. Calculate(CellRange) is a separate
 * path that prepares tile offsets and the grid for one range.
 */
using System;
using System.Linq;
using System.Drawing;
using System.Collections.Generic;
using CYMENEX.Office.Layout;
using CYMENEX.SyvoRia.Model;
using CYMENEX.SyvoRia.Utils;
using CYMENEX.SyvoRia.Layout;
using CYMENEX.SyvoRia.Layout.Engine;

namespace CYMENEX.SyvoRia.TileLayout.View
{
	public class WorksheetLayoutCalculator : TileLayoutCalculator<WorksheetLayout>
	{
		public WorksheetLayoutCalculator(WorksheetLayout layout) : base(layout, new NormalLayoutCalculatorBehaviour(layout.Worksheet.Workbook))
		{
		}
		protected override LayoutTileState AddedTileState { get { return LayoutTileState.CalculatingPartially; } }
		public void Calculate(CellRange range)
		{
			// If tile offsets cannot be prepared, nothing is calculated.
			if (!GridCalculator.PrepareTileOffsets(Layout))
				return;
			GridCalculator.Calculate(Layout, range);
			base.Calculate(range);
		}
		protected override RichTextCalculator CreateRichTextCalculator()
		{
			// Text is measured at the zoom scale times the DPI scale.
			return new RichTextCalculator(DocumentModel, Layout.ScaleFactor * Layout.DpiScaleFactor, SubstituteFontBuilder, DocumentModel.ViewLayoutUnitManager, DocumentModel.WordBreakProvider);
		}
		protected override TextAsRichTextCalculator CreateTextAsRichTextCalculator()
		{
			return new TextAsRichTextCalculator(DocumentModel, Layout.ScaleFactor * Layout.DpiScaleFactor, DocumentModel.ViewLayoutUnitManager, DocumentModel.WordBreakProvider);
		}
		protected override IDrawingBoxFactory CreateDrawingBoxFactory()
		{
			return new DrawingBoxFactory(Layout);
		}
		/// <summary>
		/// The order matters: CalculateView creates Layout.Panes, the per-pane layout fills them,
		/// and page breaks read their range.
		/// </summary>
		public void Calculate(DocumentLayoutAnchor anchor, float zoomFactor, Rectangle viewBounds, Size customHeaders)
		{
			CalculateView(anchor, viewBounds, customHeaders, zoomFactor, Layout, GridCalculator);
			Layout.Panes.ForEach(CalculatePaneLayout);
			CalculatePageBreaks();
		}
		void CalculatePaneLayout(Pane pane)
		{
			base.Calculate(pane.Range);
			pane.DrawingBoxes.AddRange(VisibleBoxes.GetDrawingBoxes(Layout, pane).Cast<DrawingBox>());
			pane.CommentBoxes.AddRange(VisibleBoxes.GetCommentBoxes(Layout, pane));
		}
		internal void CalculateView(DocumentLayoutAnchor anchor, Rectangle viewBounds, Size customHeaders, float zoomFactor, WorksheetLayout layout, GridCalculator gridCalculator)
		{
			// Must run before CalculateScrollInfo, which reads layout.ViewRange.
			CalculatePrintRange(layout);
			ViewInfo info = CalculateViewInfo(anchor, viewBounds, customHeaders, zoomFactor, layout, gridCalculator);
			// The drawing boxes of the old panes are disposed before new panes replace them.
			if (layout.Panes != null)
			{
				foreach (Pane item in layout.Panes)
					item.DisposeInnerDrawingBoxes();
			}
			layout.Panes = CalculatePanes(anchor.CellPosition, info);
			layout.ScrollInfo = CalculateScrollInfo(info, layout);
			layout.Groups = CalculateGroups(info);
			layout.Headers = CalculateHeaders(info);
		}
		protected virtual void CalculatePageBreaks()
		{
		}
		void CalculatePrintRange(WorksheetLayout layout)
		{
			// The view range is computed once and then kept on the layout.
			if (layout.ViewRange == null)
			{
				ViewRangeCalculator vrc = new ViewRangeCalculator(Sheet);
				layout.ViewRange = vrc.CalculateWithoutDefinedName();
			}
		}
		ViewInfo CalculateViewInfo(DocumentLayoutAnchor anchor, Rectangle viewBounds, Size customHeaders, float zoomFactor, WorksheetLayout layout, GridCalculator gridCalculator)
		{
			ViewInfo info = new ViewInfo();
			ModelWorksheetView view = Sheet.ActiveView;
			DocumentLayoutUnitConverter unitConverter = Sheet.Workbook.LayoutUnitConverter;
			int groupHeight = GroupItemsPage.CalculateGroupHeight(Sheet);
			int headerHeight = CalculateHeaderHeight(customHeaders);
			// Rows come first because CalculateHeaderWidth needs the last visible row. The frozen
			// part spans TopLeftCell to FrozenCell - 1, and FrozenCell is where the unfrozen part
			// starts.
			info.Y = CalculateDimension(groupHeight, headerHeight, viewBounds.Height, zoomFactor, layout.GridRows, gridCalculator.CalculateGridRows, gridCalculator.PrepareTileRowOffsets, view.TopLeftCell.Row, view.FrozenCell.Row, Sheet.MaxRowCount - 1, anchor.CellPosition.Row, anchor.VerticalFarAlign);
			int groupWidth = GroupItemsPage.CalculateGroupWidth(Sheet);
			int headerWidth = CalculateHeaderWidth(customHeaders, info.Y.LastVisibleUnfrozenModelIndex);
			info.X = CalculateDimension(groupWidth, headerWidth, viewBounds.Width, zoomFactor, layout.GridColumns, gridCalculator.CalculateGridColumns, gridCalculator.PrepareTileColumnOffsets, view.TopLeftCell.Column, view.FrozenCell.Column, Sheet.MaxColumnCount - 1, anchor.CellPosition.Column, anchor.HorizontalFarAlign);
			return info;
		}
		/// <summary>
		/// maxExtent is the view length in unzoomed units minus the headings. For example, 1000 at
		/// zoom 2 gives 500, and with headings of 40 that leaves 460. The anchor is raised to at
		/// least the first unfrozen index. With no room, or with offsets that cannot be prepared,
		/// the dimension shows only the anchor and has zero extents.
		/// </summary>
		ViewDimension CalculateDimension(int groupExtent, int headerExtent, int viewBoundsLength, float zoomFactor, GridItems gridItems, CalculateGridItems calculateGridItems, Func<List<int>, bool> prepareTileOffsets, int firstFrozen, int firstUnfrozen, int maxIndex, int anchor, bool farAlign)
		{
			int headingsExtent = groupExtent + headerExtent;
			int maxExtent = (int)Math.Round((double)(viewBoundsLength / zoomFactor)) - headingsExtent;
			ViewDimension dimension = new ViewDimension(gridItems, calculateGridItems) { GroupExtent = groupExtent, HeaderExtent = headerExtent, HeadingsExtent = headingsExtent, FirstFrozenModelIndex = firstFrozen, LastFrozenModelIndex = firstUnfrozen - 1, MaxIndex = maxIndex, Split = headingsExtent };
			anchor = Math.Max(firstUnfrozen, anchor);
			if (maxExtent <= 0 || !prepareTileOffsets(gridItems.TileOffsets))
			{
				dimension.FirstVisibleUnfrozenModelIndex = anchor;
				dimension.LastVisibleUnfrozenModelIndex = anchor;
			}
			else
			{
				// With far alignment the anchor ends the view: the walk goes backward from it
				// toward the first unfrozen index. Without it, the anchor starts the view and the
				// walk goes forward toward maxIndex.
				if (farAlign)
				{
					dimension.FirstVisibleUnfrozenModelIndex = firstUnfrozen;
					dimension.LastVisibleUnfrozenModelIndex = anchor;
				}
				else
				{
					dimension.FirstVisibleUnfrozenModelIndex = anchor;
					dimension.LastVisibleUnfrozenModelIndex = maxIndex;
				}
				dimension.Calculate(maxExtent, farAlign);
			}
			return dimension;
		}
		/// <summary>
		/// Returns 0 when column headers are hidden, and a non-empty custom size takes priority. If
		/// the configured pixel height converts to zero, the height comes from the row height
		/// calculator or the column width service, depending on EnhancedRowHeight.
		/// </summary>
		int CalculateHeaderHeight(Size customHeaders)
		{
			if (!Sheet.ShowColumnHeaders)
				return 0;
			if (!customHeaders.IsEmpty)
				return customHeaders.Height;
			DocumentLayoutUnitConverter unitConverter = Sheet.Workbook.LayoutUnitConverter;
			int defaultHeaderHeight = Math.Max(0, unitConverter.PixelsToLayoutUnits(Sheet.Workbook.ViewOptions.ColumnHeaderHeight, unitConverter.ScreenDpiY));
			if (defaultHeaderHeight == 0)
				if (DocumentModel.CompatibilityOptions.EnhancedRowHeight)
					return DocumentModel.LayoutUnitManager.RowHeightCalculator.GetHeadingsLayoutHeight();
				else
					return Sheet.Workbook.GetService<IColumnWidthCalculationService>().CalculateHeaderHeight(Sheet);
			return defaultHeaderHeight;
		}
		/// <summary>
		/// With no configured width, the width is one digit more than the last row number, and at
		/// least 3 digits, each of MaxDigitWidth. For example, lastRow 999 gives "1000", which is 5
		/// digit widths, and lastRow 8 gives 3. A custom width can only widen the result.
		/// </summary>
		int CalculateHeaderWidth(Size customHeaders, int lastRow)
		{
			if (!Sheet.ShowRowHeaders)
				return 0;
			DocumentLayoutUnitConverter unitConverter = Sheet.Workbook.LayoutUnitConverter;
			int headerWidth = unitConverter.PixelsToLayoutUnits(Sheet.Workbook.ViewOptions.RowHeaderWidth, unitConverter.ScreenDpiY);
			int defaultHeaderWidth = Math.Max(0, headerWidth);
			if (defaultHeaderWidth == 0)
			{
				int digitCount = (lastRow + 1).ToString().Length;
				defaultHeaderWidth = (int)(Sheet.Workbook.MaxDigitWidth * Math.Max(digitCount + 1, 3));
			}
			defaultHeaderWidth = (int)(defaultHeaderWidth * 1f);
			if (!customHeaders.IsEmpty)
				defaultHeaderWidth = Math.Max(defaultHeaderWidth, customHeaders.Width);
			return defaultHeaderWidth;
		}
		/// <summary>
		/// Panes are added in the order top-left, top-right, bottom-left, bottom-right, and
		/// GetPanesMerged relies on that order. panePosition starts with every flag and loses each
		/// frozen quadrant's flag as that pane is added. The main pane takes the remaining flags,
		/// so it also covers the edges of quadrants that are missing.
		/// </summary>
		Panes CalculatePanes(CellPosition anchor, ViewInfo info)
		{
			ViewDimension xDim = info.X;
			ViewDimension yDim = info.Y;
			PanePosition panePosition = PanePosition.All;
			Pane mainPane = null;
			List<Pane> panes = new List<Pane>();
			if (xDim.FrozenExtent > 0 && yDim.FrozenExtent > 0)
			{
				panePosition &= ~PanePosition.TopLeft;
				panes.Add(new Pane(new Rectangle(xDim.HeadingsExtent, yDim.HeadingsExtent, xDim.FrozenExtent, yDim.FrozenExtent), new CellRange(Sheet, xDim.FirstFrozenModelIndex, yDim.FirstFrozenModelIndex, xDim.LastFrozenModelIndex, yDim.LastFrozenModelIndex), new LayoutPosition(yDim.FirstFrozen, xDim.FirstFrozen), new LayoutPosition(yDim.LastFrozen, xDim.LastFrozen), PanePosition.TopLeft));
			}
			if (xDim.UnfrozenExtent > 0 && yDim.FrozenExtent > 0)
			{
				PanePosition tmpPosition = PanePosition.TopRight;
				panePosition &= ~tmpPosition;
				// With no top-left pane, this pane also takes the left edge.
				if (panes.Count == 0)
					tmpPosition |= PanePosition.Left;
				panes.Add(new Pane(new Rectangle(xDim.HeadingsExtent + xDim.FrozenExtent, yDim.HeadingsExtent, xDim.UnfrozenExtent, yDim.FrozenExtent), new CellRange(Sheet, xDim.FirstVisibleUnfrozenModelIndex, yDim.FirstFrozenModelIndex, xDim.LastVisibleUnfrozenModelIndex, yDim.LastFrozenModelIndex), new LayoutPosition(yDim.FirstFrozen, xDim.FirstVisibleUnfrozen), new LayoutPosition(yDim.LastFrozen, xDim.LastVisibleUnfrozen), tmpPosition));
			}
			if (xDim.FrozenExtent > 0 && yDim.UnfrozenExtent > 0)
			{
				PanePosition tmpPosition = PanePosition.BottomLeft;
				panePosition &= ~tmpPosition;
				if (panes.Count == 0)
					tmpPosition |= PanePosition.Top;
				panes.Add(new Pane(new Rectangle(xDim.HeadingsExtent, yDim.HeadingsExtent + yDim.FrozenExtent, xDim.FrozenExtent, yDim.UnfrozenExtent), new CellRange(Sheet, xDim.FirstFrozenModelIndex, yDim.FirstVisibleUnfrozenModelIndex, xDim.LastFrozenModelIndex, yDim.LastVisibleUnfrozenModelIndex), new LayoutPosition(yDim.FirstVisibleUnfrozen, xDim.FirstFrozen), new LayoutPosition(yDim.LastVisibleUnfrozen, xDim.LastFrozen), tmpPosition));
			}
			panePosition |= PanePosition.BottomRight;
			// The main pane is always built and returned as the main pane, but it joins the list
			// only when both axes have unfrozen extent.
			mainPane = new Pane(new Rectangle(xDim.Split, yDim.Split, xDim.UnfrozenExtent, yDim.UnfrozenExtent), new CellRange(Sheet, xDim.FirstVisibleUnfrozenModelIndex, yDim.FirstVisibleUnfrozenModelIndex, xDim.LastVisibleUnfrozenModelIndex, yDim.LastVisibleUnfrozenModelIndex), new LayoutPosition(yDim.FirstVisibleUnfrozen, xDim.FirstVisibleUnfrozen), new LayoutPosition(yDim.LastVisibleUnfrozen, xDim.LastVisibleUnfrozen), panePosition);
			if (xDim.UnfrozenExtent > 0 && yDim.UnfrozenExtent > 0)
				panes.Add(mainPane);
			List<Pane> mergedPanes = GetPanesMerged(panes);
			CellRange mergedRange = null;
			// The overall range runs from the first merged pane to the last one.
			if (mergedPanes.Count > 0)
			{
				mergedRange = mergedPanes[0].Range;
				if (mergedPanes.Count > 1)
					mergedRange = mergedRange.Expand(mergedPanes[mergedPanes.Count - 1].Range);
			}
			return new Panes(mergedPanes, mainPane, new Rectangle(xDim.HeadingsExtent, yDim.HeadingsExtent, xDim.Extent, yDim.Extent), mergedRange);
		}
		/// <summary>
		/// Compares the first pane's bottom-right cell with the last pane's top-left cell. When
		/// both axes can be joined, or there are only two panes, everything merges into one pane.
		/// Otherwise the panes are merged pairwise along the axis that allows it, using the
		/// four-pane order.
		/// </summary>
		List<Pane> GetPanesMerged(List<Pane> panes)
		{
			if (panes.Count <= 1)
				return panes;
			Pane topPane = panes[0];
			Pane bottomPane = panes[panes.Count - 1];
			CellPosition topPaneBottomRightCell = topPane.Range.BottomRight;
			CellPosition bottomPaneTopLeftCell = bottomPane.Range.TopLeft;
			bool canMergeByRows = CanMergeByRows(topPaneBottomRightCell.Row, bottomPaneTopLeftCell.Row);
			bool canMergeByColumns = CanMergeByColumns(topPaneBottomRightCell.Column, bottomPaneTopLeftCell.Column);
			if (!canMergeByRows && !canMergeByColumns)
				return panes;
			List<Pane> newPanes = new List<Pane>();
			if (panes.Count == 2 || (canMergeByRows && canMergeByColumns))
				newPanes.Add(GetMerged(topPane, bottomPane));
			else if (canMergeByRows)
			{
				newPanes.Add(GetMerged(topPane, panes[2]));
				newPanes.Add(GetMerged(panes[1], bottomPane));
			}
			else if (canMergeByColumns)
			{
				newPanes.Add(GetMerged(topPane, panes[1]));
				newPanes.Add(GetMerged(panes[2], bottomPane));
			}
			return newPanes;
		}
		/// <summary>
		/// Rows can join when they are adjacent, or when the RowsVisibility enumeration of the rows
		/// strictly between them yields no range. A bottom row that is not after the top row cannot
		/// join.
		/// </summary>
		private bool CanMergeByRows(int topRowIndex, int bottomRowIndex)
		{
			if (topRowIndex + 1 == bottomRowIndex)
				return true;
			if (bottomRowIndex <= topRowIndex)
				return false;
			IEnumerator<IIndexRange> rangesEnumerator = Sheet.Rows.RowsVisibility.GetRowsIndexesRangeEnumerable(topRowIndex + 1, bottomRowIndex - 1, true).GetEnumerator();
			return !rangesEnumerator.MoveNext();
		}
		/// <summary>
		/// Columns can join when they are adjacent, or when no visible column lies strictly between
		/// them.
		/// </summary>
		private bool CanMergeByColumns(int leftColumnIndex, int rightColumnIndex)
		{
			if (leftColumnIndex + 1 == rightColumnIndex)
				return true;
			if (rightColumnIndex <= leftColumnIndex)
				return false;
			IEnumerator<IColumnRange> visibleColumnRangesEnumerator = Sheet.Columns.GetVisibleColumnRanges(leftColumnIndex + 1, rightColumnIndex - 1).GetEnumerator();
			return !visibleColumnRangesEnumerator.MoveNext();
		}
		/// <summary>
		/// The merged pane spans from pane1's top-left to pane2's bottom-right, and the position
		/// flags of both panes are combined.
		/// </summary>
		Pane GetMerged(Pane pane1, Pane pane2)
		{
			return new Pane(Rectangle.FromLTRB(pane1.Bounds.Left, pane1.Bounds.Top, pane2.Bounds.Right, pane2.Bounds.Bottom), new CellRange(pane1.Range.Worksheet, pane1.Range.TopLeft, pane2.Range.BottomRight), pane1.TopLeft, pane2.BottomRight, pane1.Position | pane2.Position);
		}
		/// <summary>
		/// The scroll origin is the frozen cell, and the scroll range reaches the end of the view
		/// range. Columns use 32 as the tile size and rows use 128.
		/// </summary>
		ScrollInfo CalculateScrollInfo(ViewInfo info, WorksheetLayout layout)
		{
			CellRange r = layout.ViewRange;
			ScrollDimension x = new ScrollDimension(r.Width);
			x.Calculate(info.X, Sheet.ActiveView.FrozenCell.Column, r.BottomRight.Column, 32);
			ScrollDimension y = new ScrollDimension(r.Height);
			y.Calculate(info.Y, Sheet.ActiveView.FrozenCell.Row, r.BottomRight.Row, 128);
			return new ScrollInfo(x, y);
		}
		GroupItemsPage CalculateGroups(ViewInfo info)
		{
			GroupItemsPage groupItemsPage = new GroupItemsPage(Sheet, new Size(info.X.HeaderExtent, info.Y.HeaderExtent));
			groupItemsPage.GenerateContent(info.X, info.Y);
			return groupItemsPage;
		}
		HeaderPage CalculateHeaders(ViewInfo info)
		{
			// Returns null when both row and column headers are hidden.
			if (!Sheet.ShowRowHeaders && !Sheet.ShowColumnHeaders)
				return null;
			HeaderPage headerPage = new HeaderPage(Sheet);
			headerPage.GenerateContent(info.X, info.Y, true);
			return headerPage;
		}
	}
}
