/*
 * Turns each printable drawing object of a sheet into a clipped drawing box on the pages of a page
 * set. Setup runs first for one drawing: it maps both anchors to item indexes of the preliminary
 * grids, orders them top-left to bottom-right, and converts the twip anchor offsets to scaled
 * layout units. It stores all of this in the private properties. TryCreateClipBounds and
 * CreateBounds then read that stored state for one page, using the page's grid offsets.
 * AddPageSetBox turns their results into a box through a visitor that picks the box type by the
 * drawing's kind.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using CYMENEX.Office.Layout;
using CYMENEX.Utils;
using CYMENEX.SyvoRia.Model;

namespace CYMENEX.SyvoRia.PrintLayoutEngine {
	/// <summary>
	/// Keeps one drawing's anchors between calls, so Setup must run for a drawing before its clip
	/// bounds or bounds are computed for any page, and an instance works on one drawing at a time.
	/// </summary>
	public class PageSetDrawingBoxCalculator : IPageSetComplexCellBoxCalculator<DrawingObjectActualInfo> {
		/// <summary>
		/// Positions of the top-left and bottom-right points in the array returned by
		/// CalculateGridPoints.
		/// </summary>
		public const int ResultTopLeftIndex = 0;
		public const int ResultBottomRightIndex = 1;
		#region Properties
		/// <summary>
		/// Grid item indexes of the ordered corners, set by Setup. The hidden flags are set when
		/// the grid lookup for that anchor returned no item.
		/// </summary>
		GridPoint GridFrom { get; set; }
		GridPoint GridTo { get; set; }
		/// <summary>
		/// Anchor offsets inside the corner items, already in scaled layout units.
		/// </summary>
		PointOffset TopLeftOffset { get; set; }
		PointOffset BottomRightOffset { get; set; }
		#endregion
		public void Setup(DrawingObjectActualInfo drawing, PreliminaryDocumentLayout preliminaryLayout) {
			PreliminaryPageSetGrid gridColumns = preliminaryLayout.GridColumns;
			PreliminaryPageSetGrid gridRows = preliminaryLayout.GridRows;
			AnchorPointPair anchorPointPair = drawing.AnchorPoints;
			AnchorPoint pointFrom = anchorPointPair.From;
			AnchorPoint pointTo = anchorPointPair.To;
			GridPoint[] points = CalculateGridPoints(pointFrom, gridColumns, gridRows, pointTo);
			GridFrom = points[ResultTopLeftIndex];
			GridTo = points[ResultBottomRightIndex];
			float scaleFactor = preliminaryLayout.ScaleFactor;
			Worksheet sheet = preliminaryLayout.Sheet;
			DocumentLayoutUnitConverter unitConverter = sheet.Workbook.LayoutUnitConverter;
			// The offsets are taken from the original From and To anchors, while the hidden flags
			// come from the reordered grid points.
			TopLeftOffset = CalculateTopLeftOffset(scaleFactor, unitConverter, pointFrom, GridFrom, gridColumns, gridRows);
			BottomRightOffset = CalculateBottomRightOffset(scaleFactor, unitConverter, pointTo, GridTo, gridColumns, gridRows);
		}
		/// <summary>
		/// Orders the two points so that From is top-left and To is bottom-right even when the
		/// anchors are swapped. Each Max reads the original values, because the Min is only
		/// written after the Max has been taken.
		/// </summary>
		public static GridPoint[] CalculateGridPoints(AnchorPoint anchorFrom, PreliminaryPageSetGrid gridColumns, PreliminaryPageSetGrid gridRows, AnchorPoint anchorTo) {
			GridPoint pointFrom = CreateGridPoint(anchorFrom, gridColumns, gridRows);
			GridPoint pointTo = CreateGridPoint(anchorTo, gridColumns, gridRows);
			int minColumn = Math.Min(pointFrom.Column, pointTo.Column);
			pointTo.Column = Math.Max(pointFrom.Column, pointTo.Column);
			pointFrom.Column = minColumn;
			int minRow = Math.Min(pointFrom.Row, pointTo.Row);
			pointTo.Row = Math.Max(pointFrom.Row, pointTo.Row);
			pointFrom.Row = minRow;
			return new GridPoint[] { pointFrom, pointTo };
		}
		/// <summary>
		/// Converts the To anchor's offset. On an axis whose grid point is marked hidden, it adds
		/// the extent of the preliminary grid item at that point's index, so the far edge moves
		/// past that item. For example, an offset of 30 with an extent of 200 gives 230.
		/// </summary>
		public static PointOffset CalculateBottomRightOffset(float scaleFactor, DocumentLayoutUnitConverter unitConverter, AnchorPoint anchorTo, GridPoint gridTo, PreliminaryPageSetGrid gridColumns, PreliminaryPageSetGrid gridRows) {
			PointOffset result = CreateOffsetPoint(anchorTo, unitConverter, scaleFactor);
			if (gridTo.ColumnIsHidden) {
				int modelColumnIndex = gridTo.Column;
				PageGrid previewGridColumns = gridColumns.PreliminaryGrid;
				int offset = result.Column + previewGridColumns[modelColumnIndex].Extent;
				result = new PointOffset(offset, result.Row);
			}
			if (gridTo.RowIsHidden) {
				int modelRowIndex = gridTo.Row;
				PageGrid previewGridRows = gridRows.PreliminaryGrid;
				int offset = result.Row + previewGridRows[modelRowIndex].Extent;
				result = new PointOffset(result.Column, offset);
			}
			return result;
		}
		/// <summary>
		/// Converts the From anchor's offset to scaled layout units; the result is that converted
		/// offset whether or not the point is marked hidden.
		/// </summary>
		public static PointOffset CalculateTopLeftOffset(float scaleFactor, DocumentLayoutUnitConverter unitConverter, AnchorPoint anchorFrom, GridPoint gridFrom, PreliminaryPageSetGrid gridColumns, PreliminaryPageSetGrid gridRows) {
			PointOffset result = CreateOffsetPoint(anchorFrom, unitConverter, scaleFactor);
			if (gridFrom.ColumnIsHidden) {
			}
			if (gridFrom.RowIsHidden) {
			}
			return result;
		}
		#region Create from Anchor Point
		/// <summary>
		/// Columns are looked up in the last page grid that holds the model column, and rows in the
		/// first grid that holds the model row. When a lookup returns a negative index, the point
		/// falls back to the grid's ActualLastIndex and is flagged hidden, which
		/// CalculateBottomRightOffset reads later.
		/// </summary>
		static GridPoint CreateGridPoint(AnchorPoint point, PreliminaryPageSetGrid columnGrid, PreliminaryPageSetGrid rowGrid) {
			int modelColumnIndex = point.Col;
			int modelRowIndex = point.Row;
			PageGrid gridColumn = columnGrid.GetLastGridByModelIndex(modelColumnIndex);
			PageGrid gridRow = rowGrid.GetFirstGridByModelIndex(modelRowIndex);
			bool isColumnHidden = false;
			bool isRowHidden = false;
			int itemIndexColumn = gridColumn.CalculateExactOrFarItem(modelColumnIndex);
			if (itemIndexColumn < 0) {
				itemIndexColumn = gridColumn.ActualLastIndex;
				isColumnHidden = true;
			}
			int itemIndexRow = gridRow.CalculateExactOrNearItem(modelRowIndex);
			if (itemIndexRow < 0) {
				itemIndexRow = gridRow.ActualLastIndex;
				isRowHidden = true;
			}
			return new GridPoint(itemIndexColumn, itemIndexRow, isColumnHidden, isRowHidden);
		}
		/// <summary>
		/// Twips are converted to layout units, scaled, and truncated toward zero. For example, a
		/// converted value of 101 at scale 0.5 gives 50.5 and then 50.
		/// </summary>
		static PointOffset CreateOffsetPoint(AnchorPoint point, DocumentLayoutUnitConverter unitConverter, float scalefactor) {
			float columnOffset = unitConverter.TwipsToLayoutUnits((int)point.ColOffset) * scalefactor;
			float rowOffset = unitConverter.TwipsToLayoutUnits((int)point.RowOffset) * scalefactor;
			return new PointOffset((int)columnOffset, (int)rowOffset);
		}
		#endregion
		public PageRangeBuilderBase<DrawingObjectActualInfo> CreatePageRangeBuilder() {
			return new DrawingObjectPageRangeBuilder();
		}
		#region IPageSetComplexCellDataCalculator<DrawingObjectActualInfo> Members
		/// <summary>
		/// Computes the drawing's clip edges on one page in that page grid's coordinates. The first
		/// column and row edges come from GridFrom and the last ones from GridTo, each measured
		/// against the page's first preliminary grid index. If the drawing starts past the page on
		/// either axis, the result is ClipGridIndexes.Invalid.
		/// </summary>
		public ClipGridIndexes TryCreateClipBounds(DrawingObjectActualInfo drawingObject, PageGridOffset columnOffset, PageGridOffset rowOffset, PageGrid columnGrid, PageGrid rowGrid) {
			int firstGridIndexColumn = columnOffset.FirstPreliminaryGridIndex;
			int topClipIndex = TryGetFirstClipBound(columnGrid, GridFrom.Column, firstGridIndexColumn, TopLeftOffset.Column);
			if (topClipIndex == -1)
				return ClipGridIndexes.Invalid;
			int leftClipIndex = GetLastClipBound(columnGrid, GridTo.Column, firstGridIndexColumn, BottomRightOffset.Column);
			int firstGridIndexRow = rowOffset.FirstPreliminaryGridIndex;
			int leftClipIndexRow = TryGetFirstClipBound(rowGrid, GridFrom.Row, firstGridIndexRow, TopLeftOffset.Row);
			if (leftClipIndexRow == -1)
				return ClipGridIndexes.Invalid;
			int topClipIndexRow = GetLastClipBound(rowGrid, GridTo.Row, firstGridIndexRow, BottomRightOffset.Row);
			// Arguments go in left, top, right, bottom order: first column bound, first row bound,
			// last column bound, last row bound.
			return ClipGridIndexes.FromLTRB(topClipIndex, leftClipIndexRow, leftClipIndex, topClipIndexRow);
		}
		/// <summary>
		/// Example: with the page starting at preliminary index 5, a drawing starting at 7 maps to
		/// item 2 and adds the top-left offset. One starting at 3 maps to item 0 and adds no
		/// offset, because its start lies on an earlier page. A result of -1 means the start lies
		/// past the page's last item.
		/// </summary>
		int TryGetFirstClipBound(PageGrid grid, int gridFrom, int gridOffset, int topLeftOffset) {
			int gridCount = grid.Count;
			int itemIndex = Math.Max(0, gridFrom - gridOffset);
			if (itemIndex >= gridCount)
				return -1;
			int result = grid[itemIndex].Near;
			if (gridFrom >= gridOffset)
				result += topLeftOffset;
			return result;
		}
		/// <summary>
		/// The item index is clamped into the page grid. Only when the drawing's last item lies on
		/// this page is the bottom-right offset added to its near edge; otherwise the clip runs to
		/// the far edge of the clamped item. Example: 10 items starting at offset 5 with gridTo 20
		/// give item 9 and its Far edge. A negative gridTo throws.
		/// </summary>
		int GetLastClipBound(PageGrid grid, int gridTo, int gridOffset, int bottomRightOffset) {
			Guard.ArgumentNonNegative(gridTo, "gridTo");
			int gridCount = grid.Count;
			int itemIndex = Math.Min(gridCount - 1, Math.Max(0, gridTo - gridOffset));
			PageGridItem item = grid[itemIndex];
			if ((gridTo >= gridOffset) && gridTo < gridOffset + gridCount)
				return item.Near + bottomRightOffset;
			else
				return item.Far;
		}
		/// <summary>
		/// Bounds are relative to the page. On an axis where the drawing starts on this page the
		/// origin is 0, otherwise it comes from GetImageOffset. The size is the drawing's full
		/// size, and the clip bounds cut it down to the page.
		/// </summary>
		public Rectangle CreateBounds(DrawingObjectActualInfo preliminaryObj, PreliminaryPageSetGrid preliminaryGridColumns, PreliminaryPageSetGrid preliminaryGridRows, PageGridOffset columnOffset, PageGridOffset rowOffset) {
			AnchorPointPair anchorPointPair = preliminaryObj.AnchorPoints;
			AnchorPoint anchorFrom = anchorPointPair.From;
			AnchorPoint anchorTo = anchorPointPair.To;
			int imageLeft = GetImageOffset(preliminaryGridColumns, anchorFrom.Col, GridFrom.Column, columnOffset.FirstPreliminaryGridIndex, TopLeftOffset.Column);
			int imageTop = GetImageOffset(preliminaryGridRows, anchorFrom.Row, GridFrom.Row, rowOffset.FirstPreliminaryGridIndex, TopLeftOffset.Row);
			Point imageOffset = new Point(imageLeft, imageTop);
			Size imageSize = GetImageSize(anchorFrom, anchorTo, preliminaryGridColumns, preliminaryGridRows);
			return new Rectangle(imageOffset, imageSize);
		}
		/// <summary>
		/// For a drawing that starts before this page, returns the anchor's start position (its
		/// item's Near plus the offset) minus the Near of the item at the page's first preliminary
		/// index in the same grid.
		/// </summary>
		int GetImageOffset(PreliminaryPageSetGrid grid, int from, int gridFrom, int gridOffset, int topLeftOffset) {
			if (gridFrom >= gridOffset)
				return 0;
			else {
				PageGrid fromGrid = grid.GetLastGridByModelIndex(from);
				int fromIndex = fromGrid.CalculateExactOrFarItem(from);
				if (fromIndex < 0)
					fromIndex = fromGrid.ActualLastIndex;
				int currentOffsetPoint = fromGrid[fromIndex].Near + topLeftOffset;
				int parentOffsetPoint = fromGrid[gridOffset].Near;
				return currentOffsetPoint - parentOffsetPoint;
			}
		}
		/// <summary>
		/// Example: item Near positions of 100 and 400 give 300. A top-left offset of 20 and a
		/// bottom-right offset of 50 add 30, for a width of 330.
		/// </summary>
		Size GetImageSize(AnchorPoint from, AnchorPoint to, PreliminaryPageSetGrid gridColumns, PreliminaryPageSetGrid gridRows) {
			int width = GetGridImageSize(gridColumns, from.Col, to.Col);
			width += BottomRightOffset.Column - TopLeftOffset.Column;
			int height = GetGridImageSize(gridRows, from.Row, to.Row);
			height += BottomRightOffset.Row - TopLeftOffset.Row;
			return new Size(width, height);
		}
		/// <summary>
		/// Uses the same grid lookups as CreateGridPoint, falling back to ActualLastIndex on a
		/// negative index. The absolute value keeps the length non-negative when the To item's Near
		/// is the smaller one.
		/// </summary>
		int GetGridImageSize(PreliminaryPageSetGrid grids, int from, int to) {
			PageGrid toGrid = grids.GetFirstGridByModelIndex(to);
			int toIndex = toGrid.CalculateExactOrNearItem(to);
			if (toIndex < 0)
				toIndex = toGrid.ActualLastIndex;
			PageGrid fromGrid = grids.GetLastGridByModelIndex(from);
			int fromIndex = fromGrid.CalculateExactOrFarItem(from);
			if (fromIndex < 0)
				fromIndex = fromGrid.ActualLastIndex;
			int length = toGrid[toIndex].Near - fromGrid[fromIndex].Near;
			return Math.Abs(length);
		}
		/// <summary>
		/// Lazily yields the drawings to lay out. Hidden drawings and those that do not print with
		/// the sheet are skipped, as is any type not listed in the switch.
		/// </summary>
		public IEnumerable<DrawingObjectActualInfo> GetPreliminaryEnumerable(PreliminaryDocumentLayout preliminaryLayout) {
			DrawingObjectActualInfoCollection drawingObjects = preliminaryLayout.DrawingObjects;
			foreach (DrawingObjectActualInfo info in drawingObjects) {
				IDrawingObject drawingObject = info.DrawingObject;
				if (drawingObject.DrawingObject.Properties.Hidden ||
					!drawingObject.DrawingObject.PrintsWithSheet)
					continue;
				DrawingObjectType drawingType = drawingObject.DrawingType;
				switch (drawingType) {
					case DrawingObjectType.Picture:
					case DrawingObjectType.Chart:
					case DrawingObjectType.Shape:
					case DrawingObjectType.GraphicGroup:
					case DrawingObjectType.Connection:
					case DrawingObjectType.Form:
					case DrawingObjectType.SmartArt:
					case DrawingObjectType.SlicerFloating:
					case DrawingObjectType.TimelineFloating:
					case DrawingObjectType.ChartEx:
					case DrawingObjectType.SimpleTextBox:
						yield return info;
						break;
				}
			}
		}
		/// <summary>
		/// The clip indexes become a rectangle. The visitor may produce no box, for example for a
		/// form control when placeholders are not printed, and then nothing is added.
		/// </summary>
		public void AddPageSetBox(DrawingObjectActualInfo preliminaryObj, Rectangle bounds, ClipGridIndexes clipGridIndexes, PageContent pageSetContent) {
			Rectangle clipBounds = Rectangle.FromLTRB(clipGridIndexes.Left, clipGridIndexes.Top, clipGridIndexes.Right, clipGridIndexes.Bottom);
			DrawingBoxCreator creator = new DrawingBoxCreator(bounds, clipBounds);
			DrawingBox box = creator.Create(preliminaryObj.DrawingObject);
			if (box != null)
				pageSetContent.DrawingBoxes.Add(box);
		}
		#endregion
		/// <summary>
		/// Visitor that picks the box type by the drawing's kind. Result stays null for kinds it
		/// does not turn into a box, so Create returns null for them. AddPageSetBox makes a new
		/// instance per drawing, so no result carries over from one drawing to the next.
		/// </summary>
		class DrawingBoxCreator : IDrawingObjectVisitor {
			readonly Rectangle bounds;
			readonly Rectangle clipBounds;
			DrawingBox result;
			public DrawingBoxCreator(Rectangle bounds, Rectangle clipBounds) {
				this.bounds = bounds;
				this.clipBounds = clipBounds;
			}
			public DrawingBox Create(IDrawingObject drawingObject) {
				Guard.ArgumentNotNull(drawingObject, "drawingObject");
				drawingObject.Visit(this);
				return result;
			}
			public void Visit(Picture picture) {
				result = new PictureBox(picture, bounds, clipBounds);
			}
			public void Visit(Chart chart) {
				VisitChart(chart);
			}
			/// <summary>
			/// A supported chart always gets a chart box. An unsupported one gets a placeholder box
			/// only when the document's print options ask for placeholders.
			/// </summary>
			void VisitChart(IChartBase chart) {
				if (chart.IsSupported)
					result = new ChartBox(chart, bounds, clipBounds);
				else if (ShouldPrintPlaceholder(chart))
					result = new UnsupportedChartBox(chart, bounds, clipBounds);
			}
			public void Visit(ModelShape shape) {
				result = new ShapeBox(shape, bounds, clipBounds);
			}
			public void Visit(GroupShape groupShape) {
				result = new GroupShapeBox(groupShape, bounds, clipBounds);
			}
			public void Visit(ConnectionShape connectionShape) {
				result = new ShapeBox(connectionShape, bounds, clipBounds);
			}
			public void Visit(FormControlBase formControl) {
				if (ShouldPrintPlaceholder(formControl))
					result = new FormControlBox(formControl, bounds, clipBounds);
			}
			public void Visit(SmartArtDiagram smartArt) {
				if (ShouldPrintPlaceholder(smartArt))
					result = new SmartArtGraphicBox(smartArt, bounds, clipBounds);
			}
			public void Visit(SlicerFloatingObject slicerFloatingObject) {
				if (ShouldPrintPlaceholder(slicerFloatingObject))
					result = new SlicerBox(slicerFloatingObject, bounds, clipBounds);
			}
			public void Visit(TimelineFloatingObject timelineFloatingObject) {
				if (ShouldPrintPlaceholder(timelineFloatingObject))
					result = new TimelineBox(timelineFloatingObject, bounds, clipBounds);
			}
			public void Visit(ChartEx chartEx) {
				VisitChart(chartEx);
			}
			public void Visit(SimpleTextBox simpleTextBox) {
			}
			bool ShouldPrintPlaceholder(IDrawingObject drawing) {
				return drawing.DrawingObject.DocumentModel.PrintOptions.PrintPlaceholders;
			}
		}
	}
}
