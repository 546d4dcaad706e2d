/*
 * Turns a worksheet pane's cell borders, gridlines, diagonal borders and page-layout frames into
 * print bricks. InitializeBorderContainer must run first: it computes the pane's border bounds,
 * stores the negated pane origin in currentOffset, creates the container brick that later bricks
 * go into, and builds a CellBorderPrinting for that pane. CellBorderPrinting walks the pane
 * through its base painter using per-orientation cached painters (CachedBorderExporter,
 * CachedGridLineExporter). Those painters call back into BorderExporter's Export*Brick methods,
 * which shift bounds by currentOffset and add the brick to the container. In black-and-white mode
 * every border and gridline brick is drawn black.
 */
using System;
using System.Drawing;
using CYMENEX.Export.Xl;
using CYMENEX.Office.Printing;
using CYMENEX.Utils;
using CYMENEX.XtraPrinting;
using CYMENEX.XtraPrinting.Drawing;
using CYMENEX.SyvoRia.Drawing;
using CYMENEX.SyvoRia.Model;
using CYMENEX.SyvoRia.TileLayout;
using CYMENEX.SyvoRia.TileLayout.Print;
namespace CYMENEX.SyvoRia.Printing {
	/// <summary>
	/// Serves as the skin color provider for the border painters by forwarding each skin color to
	/// the sheet exporter.
	/// </summary>
	public class BorderExporter : IDocumentModelSkinColorProvider {
		readonly SheetExporter baseExporter;
		readonly float padding;
		/// <summary>
		/// borderContainer, coreExporter and currentOffset stay unset until
		/// InitializeBorderContainer runs, so the export methods that use them depend on that call.
		/// </summary>
		TransformationBrick borderContainer;
		CellBorderPrinting coreExporter;
		PointF currentOffset;
		public BorderExporter(WorksheetLayout layout, SheetExporter baseExporter) {
			this.baseExporter = baseExporter;
			// Padding is computed once per exporter and reused both to grow pane bounds and to
			// extend diagonal brick heights.
			this.padding = layout.CalculateBorderPadding();
		}
		Color IDocumentModelSkinColorProvider.SkinGridlineColor { get { return baseExporter.SkinGridlineColor; } }
		Color IDocumentModelSkinColorProvider.SkinForeColor { get { return baseExporter.SkinForeColor; } }
		Color IDocumentModelSkinColorProvider.SkinBackColor { get { return baseExporter.SkinBackColor; } }
		IConverter Converter { get { return baseExporter.Converter; } }
		public bool BlackAndWhite { get { return baseExporter.BlackAndWhite; } }
		/// <summary>
		/// currentOffset is taken before paneBounds is moved to the page location. The container is
		/// therefore placed in page coordinates while bricks inside it use pane-relative ones.
		/// Example: pane border bounds at (30,40) on a page at (100,0) give currentOffset (-30,-40)
		/// and a container at (130,40).
		/// </summary>
		public void InitializeBorderContainer(WorksheetLayout layout, Pane pane, Rectangle pageBounds, bool printPageBorder) {
			RectangleF paneBounds = GetPaneBounds(pane, pageBounds, printPageBorder);
			this.currentOffset = new PointF(-paneBounds.X, -paneBounds.Y);
			paneBounds.Offset(pageBounds.Location);
			this.borderContainer = baseExporter.DrawContainer(paneBounds, !printPageBorder);
			coreExporter = new CellBorderPrinting(layout, pane, this);
		}
		/// <summary>
		/// The pane's border bounds are grown by the layout padding, then trimmed to the page only
		/// when a page border is printed.
		/// </summary>
		RectangleF GetPaneBounds(Pane pane, Rectangle pageBounds, bool printPageBorder) {
			RectangleF result = pane.GetBorderBounds(padding);
			if (printPageBorder)
				result = CorrectRightBottom(result, pageBounds);
			return result;
		}
		/// <summary>
		/// Only the far edges are trimmed, against the page's width and height. Left and top stay
		/// as they are. Example: X=10, Width=200 (Right 210) on a page 180 wide loses 30, leaving
		/// Width 170 and Right 180.
		/// </summary>
		RectangleF CorrectRightBottom(RectangleF bounds, Rectangle pageBounds) {
			if (bounds.Right > pageBounds.Width)
				bounds.Width -= bounds.Right - pageBounds.Width;
			if (bounds.Bottom > pageBounds.Height)
				bounds.Height -= bounds.Bottom - pageBounds.Height;
			return bounds;
		}
		public void ExportBorders() {
			coreExporter.DrawBorders();
		}
		public void ExportGridLines() {
			coreExporter.DrawGridLines();
		}
		public void DrawDiagonalBorders(LayoutTileCell layoutCell, Rectangle cellBounds) {
			coreExporter.DrawDiagonalBorders(layoutCell, cellBounds);
		}
		public void ExportBorderBrick(XlBorderLineStyle lineStyle, Color color, float lineThickness, int linePosition, int start, int end, BorderLineBrickBoundsHelper helper) {
			ExportBorderBrickCore(lineStyle, color, lineThickness, linePosition, start, end, helper, false);
		}
		public void ExportGridlineBrick(XlBorderLineStyle lineStyle, Color color, float lineThickness, int linePosition, int start, int end, BorderLineBrickBoundsHelper helper) {
			ExportBorderBrickCore(lineStyle, color, lineThickness, linePosition, start, end, helper, true);
		}
		/// <summary>
		/// The cell rectangle is moved into container space and converted before cropping, so the
		/// brick is initialized without a second conversion. With hasUp the line runs from
		/// bottom-left to top-right, otherwise from top-left to bottom-right. Both endpoints use
		/// the full uncropped size plus the crop offset, so a cropped brick shows the clipped part
		/// of the same line.
		/// </summary>
		public void ExportDiagonalBorderBrick(XlBorderLineStyle lineStyle, Color color, float lineThickness, Rectangle cellBounds, bool hasUp) {
			RectangleF bounds = cellBounds;
			bounds.Offset(currentOffset);
			bounds = Converter.Convert(bounds);
			PointF offset;
			RectangleF finalBounds = CropBrickBounds(bounds, out offset);
			finalBounds.Height += Converter.Convert(padding);
			DiagonalBorderLineBrick brick = new DiagonalBorderLineBrick(baseExporter.LayoutUnitDocumentConverter);
			baseExporter.InitializeVisualBrickWithoutConversion(brick, finalBounds);
			brick.From = new PointF(offset.X, hasUp ? bounds.Height + offset.Y : offset.Y);
			brick.To = new PointF(bounds.Width + offset.X, hasUp ? offset.Y : bounds.Height + offset.Y);
			// The six thin, dashed, dotted and hair styles listed in ApplyScaleFactor use the
			// conversion overload with 1f. All other styles use the plain conversion.
			brick.Thickness = ApplyScaleFactor(lineStyle) ? Converter.Convert(lineThickness) : Converter.Convert(lineThickness, 1f); 
			brick.PatternLineType = lineStyle;
			if (this.BlackAndWhite)
				brick.BorderColor = DXColor.Black;
			else
				brick.BorderColor = color;
			brick.BackColor = DXColor.Transparent;
			brick.NoClip = false;
			borderContainer.Bricks.Add(brick);
		}
		/// <summary>
		/// Left and top are capped at 0, so any part of the brick above or left of the container
		/// becomes a negative offset while the brick itself starts inside it. Right and bottom are
		/// capped at the container size. Example: Left -5, Top 3, 20x10 in a 12x50 container gives
		/// offset (-5,0) and a cropped rect (0,3,12,10).
		/// </summary>
		RectangleF CropBrickBounds(RectangleF brickBounds, out PointF offset) {
			RectangleF containerBounds = borderContainer.Rect;
			float left = Math.Min(brickBounds.Left, 0);
			float top = Math.Min(brickBounds.Top, 0);
			float right = Math.Min(brickBounds.Right, containerBounds.Width);
			float bottom = Math.Min(brickBounds.Bottom, containerBounds.Height);
			offset = new PointF(left, top);
			return new RectangleF(brickBounds.Left - left, brickBounds.Top - top, right - brickBounds.Left + left, bottom - brickBounds.Top + top);
		}
		/// <summary>
		/// Shared by borders and gridlines. The helper sizes the line from its style, position,
		/// span and thickness, and the result is shifted into container space. Borders draw across
		/// the whole brick from its origin, while gridlines get bounds computed by the helper from
		/// the brick size and thickness.
		/// </summary>
		void ExportBorderBrickCore(XlBorderLineStyle lineStyle, Color color, float lineThickness, int linePosition, int start, int end, BorderLineBrickBoundsHelper helper, bool isGridline) {
			RectangleF bounds = helper.GetBorderBoundsF(lineStyle, linePosition, start, end, lineThickness);
			bounds.Offset(currentOffset);
			PatternLineBrick<XlBorderLineStyle> brick = helper.CreateBrick(baseExporter.LayoutUnitDocumentConverter);
			baseExporter.InitializeVisualBrick(brick, bounds);
			brick.LineBounds = isGridline ? helper.GetBrickGridlineBounds(brick.Rect.Width, brick.Rect.Height, lineThickness) : GetBrickLineBounds(brick.Rect);
			brick.PatternLineType = lineStyle;
			if (this.BlackAndWhite)
				brick.BorderColor = DXColor.Black;
			else
				brick.BorderColor = color;
			brick.BackColor = DXColor.Transparent;
			brick.NoClip = true;
			borderContainer.Bricks.Add(brick);
		}
		RectangleF GetBrickLineBounds(RectangleF brickBounds) {
			return new RectangleF(0, 0, brickBounds.Width, brickBounds.Height);
		}
		/// <summary>
		/// Returns false only for the six thin and dashed styles named in the switch. Every other
		/// style, including unnamed ones, returns true.
		/// </summary>
		bool ApplyScaleFactor(XlBorderLineStyle lineStyle) {
			switch(lineStyle) {
				case XlBorderLineStyle.Thin:
				case XlBorderLineStyle.Dashed:
				case XlBorderLineStyle.Dotted:
				case XlBorderLineStyle.Hair:
				case XlBorderLineStyle.DashDot:
				case XlBorderLineStyle.DashDotDot:
					return false;
			}
			return true;
		}
		/// <summary>
		/// The frame origin moves up and left by the heading size, and the frame grows by the same
		/// amount. The outer rectangle gets all four sides. A right edge separating the row-heading
		/// column and a bottom edge separating the column-heading row are added only when that
		/// heading dimension is positive. Example: page (100,50) 500x700 with headings 30x20 gives
		/// an outer frame (70,30) 530x720, a 30x720 heading column and a 530x20 heading row.
		/// </summary>
		public void ExportLayoutPageBorder(Page page, Size headingSize) {
			Size size = page.Size;
			Point location = page.Location;
			location.Offset(-headingSize.Width, -headingSize.Height);
			int width = size.Width + headingSize.Width;
			int height = size.Height + headingSize.Height;
			ExportLayoutPageBorderBrick(location, new Size(width, height), BorderSide.Left | BorderSide.Right | BorderSide.Bottom | BorderSide.Top);
			if (headingSize.Width > 0)
				ExportLayoutPageBorderBrick(location, new Size(headingSize.Width, height), BorderSide.Right);
			if (headingSize.Height > 0)
				ExportLayoutPageBorderBrick(location, new Size(width, headingSize.Height), BorderSide.Bottom);
		}
		/// <summary>
		/// These bricks go through the sheet exporter's DrawBrick rather than the border container,
		/// so they do not depend on InitializeBorderContainer.
		/// </summary>
		void ExportLayoutPageBorderBrick(Point brickLocation, Size brickSize, BorderSide borderSide) {
			Rectangle bounds = new Rectangle(brickLocation, brickSize);
			OfficeRectBrick brick = baseExporter.CreateOfficeRectBrick(bounds);
			brick.BorderColor = PageBoundsBrickBorder.Color;
			brick.BorderStyle = PageBoundsBrickBorder.BrickBorderStyle;
			brick.BorderWidth = PageBoundsBrickBorder.BorderWidth;
			brick.BorderDashStyle = PageBoundsBrickBorder.LineStyle;
			brick.Sides = borderSide;
			brick.BackColor = DXColor.Transparent;
			brick.NoClip = true;
			baseExporter.DrawBrick(brick);
		}
	}
	/// <summary>
	/// Adapts the base cell border painter to one printed pane, sending every line and diagonal to
	/// the owning BorderExporter.
	/// </summary>
	public class CellBorderPrinting : CellBorderPainterBase {
		readonly BorderExporter exporter;
		readonly IPane pane;
		public CellBorderPrinting(WorksheetLayout layout, IPane pane, BorderExporter exporter) : base(layout) {
			this.exporter = exporter;
			this.pane = pane;
		}
		/// <summary>
		/// Builds a new removed-border value on each read.
		/// </summary>
		SingleBorder RemovedBorder { get { return SingleBorder.CreateRemovedBorder(); } }
		/// <summary>
		/// True only while DrawGridLines runs, so GetCellBorder applies gridline rules instead of
		/// cell-border rules during that pass.
		/// </summary>
		bool IsGridlinesExport { get; set; }
		public void DrawGridLines() {
			DrawGridLines(pane, Layout);
		}
		public void DrawBorders() {
			DrawBorders(pane, Layout);
		}
		/// <summary>
		/// Gridline color and style come from the worksheet active view's print grid border, and
		/// the thickness is looked up by style in the layout's table. All gridlines in the pass
		/// share these values.
		/// </summary>
		public override void DrawGridLines(IPane page, TileLayout.TileLayout layout) {
			DefaultGridBorder border = Layout.Worksheet.ActiveView.PrintGridBorder;
			Color gridlineColor = border.CalculateActualGridlineColor();
			XlBorderLineStyle lineStyle = border.CalculateActualBorderLineStyle();
			float lineThickness = Layout.LineThicknessTable[lineStyle];
			IsGridlinesExport = true;
			CachedGridLineExporter bordersHorizontalPainter = new CachedGridLineExporter(exporter, BorderLineBrickBoundsHelper.Horizontal, lineStyle, gridlineColor, lineThickness);
			CachedGridLineExporter bordersVerticalPainter = new CachedGridLineExporter(exporter, BorderLineBrickBoundsHelper.Vertical, lineStyle, gridlineColor, lineThickness);
			DrawBordersCore(bordersHorizontalPainter, bordersVerticalPainter, page.Bounds, layout, page.TopLeft, page.BottomRight);
			IsGridlinesExport = false;
		}
		public override void DrawBorders(IPane pane, TileLayout.TileLayout layout) {
			CachedLinePainter bordersHorizontalPainter = new CachedBorderExporter(DocumentModel, layout, exporter, BorderLineBrickBoundsHelper.Horizontal);
			CachedLinePainter bordersVerticalPainter = new CachedBorderExporter(DocumentModel, layout, exporter, BorderLineBrickBoundsHelper.Vertical);
			DrawBordersCore(bordersHorizontalPainter, bordersVerticalPainter, pane.Bounds, layout, pane.TopLeft, pane.BottomRight);
		}
		/// <summary>
		/// Borders at positions outside the pane's TopLeft..BottomRight range come back as the
		/// default value, so they are not drawn. Removed borders are returned wherever they are, so
		/// they still suppress lines.
		/// </summary>
		protected override SingleBorder GetCellBorder(LayoutTile tile, LayoutPosition position, Function<SingleBorder, CellBordersInfo> getCellBorder, Function<SingleBorder, LayoutRangeFormat> getRangeFormatBorder) {
			bool drawBorder = pane.TopLeft <= position && position <= pane.BottomRight;
			SingleBorder border = IsGridlinesExport ? GetGridLineBorder(tile, position, getCellBorder, getRangeFormatBorder) : base.GetCellBorder(tile, position, getCellBorder, getRangeFormatBorder);
			if (drawBorder || border.Removed)
				return border;
			else
				return default(SingleBorder);
		}
		/// <summary>
		/// Precedence is the cell's own defined border, then the first defined border among the
		/// cell's range formats in enumeration order. Fill starts from the empty-cell format, is
		/// replaced by a non-null cell fill, and is ORed with any visible range fill. If no border
		/// is found, a visible fill in color mode suppresses the gridline, and existing but
		/// undefined border data gives the default value. Otherwise the empty-cell format's border
		/// is used.
		/// </summary>
		SingleBorder GetGridLineBorder(LayoutTile tile, LayoutPosition position, Function<SingleBorder, CellBordersInfo> getCellBorder, Function<SingleBorder, LayoutRangeFormat> getRangeFormatBorder) {
			if (tile == null)
				return default(SingleBorder);
			LayoutTileCell cell = tile[position.TileCellY, position.TileCellX];
			PrecalculatedFormatting emptyFormat = Layout.EmptyCell.DisplayFormat;
			bool hasFill = emptyFormat.Fill.IsVisible;
			bool hasBorders = false;
			bool hasRangeFormatUsed = false;
			if (cell != null) {
				if (cell.DisplayFormat != null) {
					if (cell.DisplayFormat.Borders != null) {
						hasBorders = true;
						SingleBorder border = getCellBorder(cell.DisplayFormat.Borders);
						if (!border.Undefined)
							return border;
					}
					if (cell.DisplayFormat.Fill != null)
						hasFill = cell.DisplayFormat.Fill.IsVisible;
				}
				if (cell.HasRangeFormat) {
					foreach (LayoutRangeFormat rangeFormat in tile.GetRangeFormats(position)) {
						hasFill |= rangeFormat.Fill != null && rangeFormat.Fill.IsVisible;
						if (rangeFormat.Borders == null)
							continue;
						SingleBorder rangeBorder = getRangeFormatBorder(rangeFormat);
						hasRangeFormatUsed = true;
						if (!rangeBorder.Undefined)
							return rangeBorder;
					}
				}
			}
			if (hasFill && !exporter.BlackAndWhite)
				return RemovedBorder;
			else if (hasBorders || hasRangeFormatUsed)
				return default(SingleBorder);
			else
				return getCellBorder(emptyFormat.Borders);
		}
		/// <summary>
		/// Cells without display format, borders or diagonal data are skipped. Up and down
		/// diagonals are checked separately, so a cell can get both with the same style and color.
		/// </summary>
		public void DrawDiagonalBorders(LayoutTileCell layoutCell, Rectangle cellBounds) {
			if (layoutCell.DisplayFormat == null || layoutCell.DisplayFormat.Borders == null)
				return;
			DiagonalBorders diagonalBorders = layoutCell.DisplayFormat.Borders.DiagonalBorders;
			if (diagonalBorders.IsEmpty)
				return;
			XlBorderLineStyle style = diagonalBorders.Style;
			Color color = PrepareBorderColor(exporter, diagonalBorders.ColorIndex);
			if (diagonalBorders.HasUp)
				DrawDiagonalBorderCore(cellBounds, style, color, true);
			if (diagonalBorders.HasDown)
				DrawDiagonalBorderCore(cellBounds, style, color, false);
		}
		void DrawDiagonalBorderCore(Rectangle cellBounds, XlBorderLineStyle style, Color color, bool hasUp) {
			float lineThickness = Layout.LineThicknessTable[style];
			exporter.ExportDiagonalBorderBrick(style, color, lineThickness, cellBounds, hasUp);
		}
	}
	/// <summary>
	/// Rounds the line thickness to the nearest integer before export; Math.Round uses banker's
	/// rounding, so 2.5 becomes 2 and 1.5 becomes 2.
	/// </summary>
	public class CachedBorderExporter : CachedBorderPainterBase {
		readonly BorderExporter borderExporter;
		readonly BorderLineBrickBoundsHelper helper;
		public CachedBorderExporter(DocumentModel documentModel, TileLayout.TileLayout layout, BorderExporter borderExporter, BorderLineBrickBoundsHelper helper) : base(documentModel, layout) {
			this.borderExporter = borderExporter;
			this.helper = helper;
		}
		protected override IDocumentModelSkinColorProvider SkinColorProvider {
			get { return borderExporter; }
		}
		protected override void DrawCore(XlBorderLineStyle lineStyle, Color color, float lineThickness, int linePosition, int start, int end) {
			borderExporter.ExportBorderBrick(lineStyle, color, (int)Math.Round(lineThickness), linePosition, start, end, helper);
		}
	}
	/// <summary>
	/// Style, color and thickness are fixed per painter at construction, so each DrawCore call only
	/// supplies the line position and its start and end.
	/// </summary>
	public class CachedGridLineExporter : CachedGridLinePainterBase {
		readonly BorderExporter borderExporter;
		readonly BorderLineBrickBoundsHelper helper;
		readonly Color color;
		readonly float lineThickness;
		readonly XlBorderLineStyle lineStyle;
		public CachedGridLineExporter(BorderExporter borderExporter, BorderLineBrickBoundsHelper helper, XlBorderLineStyle lineStyle, Color color, float lineThickness) {
			this.borderExporter = borderExporter;
			this.helper = helper;
			this.color = color;
			this.lineThickness = lineThickness;
			this.lineStyle = lineStyle;
		}
		protected override void DrawCore(int linePosition, int start, int end) {
			borderExporter.ExportGridlineBrick(lineStyle, color, lineThickness, linePosition, start, end, helper);
		}
	}
}
