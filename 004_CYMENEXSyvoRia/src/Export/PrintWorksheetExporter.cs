/*
 * Renders one worksheet page onto an export graphics surface for printing or PDF. ExportPage walks
 * each pane of the page in a fixed order: headings, optional grid lines, cell and range
 * backgrounds and content, borders, then drawings, and after all panes it draws the area border.
 * Subclasses supply the headings, the area border, the text and border painters, and the
 * black-and-white and grid-line flags. On a tagged PDF surface, cells are visited in separate
 * non-text and text passes so the text can be bracketed by table hooks; otherwise each cell is
 * painted in one pass. Each drawing step saves the graphics clip bounds, narrows them, and
 * restores them in a finally block.
 */
#region Using Directives
using System;
using System.Drawing;
using CYMENEX.Drawing;
using CYMENEX.SyvoRia.Model;
using CYMENEX.SyvoRia.Printing;
using CYMENEX.SyvoRia.Services;
using CYMENEX.SyvoRia.TileLayout;
using CYMENEX.SyvoRia.TileLayout.Print;
using CYMENEX.SyvoRia.Services.Implementation;
using CYMENEX.Office.Layout;
using CYMENEX.Office.Drawing;
using CYMENEX.Office.Utils;
using CYMENEX.SyvoRia.Layout;
using CYMENEX.Pdf.Native.Structure;
using CYMENEX.Printing.Core.NativePdfExport;
using CYMENEX.SyvoRia.Export.Pdf;
#endregion

namespace CYMENEX.SyvoRia.Export {
	#region PrintWorksheetExporter
	public abstract class PrintWorksheetExporter {
		readonly DocumentModel documentModel;
		readonly FontCache fontCache;
		readonly IExportGraphics graphics;
		readonly WorksheetLayout worksheetLayout;
		readonly PrintFillPainter fillPainter;
		/// <summary>
		/// Replaced at the start of every ExportPage, so ExportText depends on ExportPage having
		/// run first.
		/// </summary>
		PrintCellTextPainter cellTextPainter;
		/// <summary>
		/// When true, no cell or range backgrounds are drawn; the flag is also passed to the text
		/// painter factory and the cell enumerators.
		/// </summary>
		public abstract bool BlackAndWhiteMode { get; }
		/// <summary>
		/// Read once per pane to decide whether grid lines are drawn before the cell content.
		/// </summary>
		protected internal abstract bool PrintGridLines { get; }
		#region Properties
		protected DocumentModel DocumentModel { get { return documentModel; } }
		protected WorksheetLayout WorksheetLayout { get { return worksheetLayout; } }
		protected IExportGraphics Graphics { get { return graphics; } }
		public DocumentLayoutUnitConverter LayoutUnitConverter { get { return fontCache.UnitConverter; } }
		/// <summary>
		/// Set in the constructor from the graphics type; it picks the PDF variants of the fill,
		/// conditional-formatting and sparkline painters.
		/// </summary>
		protected bool IsPdfExport { get; set; }
		/// <summary>
		/// Reset for every tagged cell from its cell info, and false when that info is null.
		/// </summary>
		bool InsideTable { get; set; }
		#endregion
		protected PrintWorksheetExporter(WorksheetLayout worksheetLayout, DocumentModel documentModel, IExportGraphics graphics, FontCache fontCache) {
			this.worksheetLayout = worksheetLayout;
			this.documentModel = documentModel;
			this.graphics = graphics;
			this.fontCache = fontCache;
			// This has to be set before the fill painter below is chosen from it.
			this.IsPdfExport = graphics is PdfSpreadsheetGraphics;
			if (IsPdfExport)
				this.fillPainter = new PdfFillPainter(graphics, documentModel);
			else 
				this.fillPainter = new PrintFillPainter(graphics, documentModel);
		}
		/// <summary>
		/// Later steps paint over earlier ones, so borders sit above fills and drawings sit above
		/// all cell content. The area border is drawn once, after every pane.
		/// </summary>
		protected internal void ExportPage(Page page) {
			// A new text painter is created for each page, so it picks up the current
			// BlackAndWhiteMode.
			this.cellTextPainter = CreateCellTextPainter(graphics, BlackAndWhiteMode);
			PrintCellBorderPainter borderPainter = CreateCellBorderPainter(worksheetLayout, graphics, LayoutUnitConverter);
			foreach (Pane pane in page.Panes(worksheetLayout)) {
				ExportHeadings(pane, worksheetLayout);
				if (PrintGridLines)
					borderPainter.DrawGridLines(pane, worksheetLayout);
				ExportPaneContent(pane, borderPainter);
				borderPainter.DrawBorders(pane, worksheetLayout);
				ExportDrawings(pane);
			}
			ExportAreaBorder();
		}
		 protected internal abstract void ExportHeadings(Pane pane, WorksheetLayout worksheetLayout);
		 protected internal abstract void ExportAreaBorder();
		protected abstract PrintCellTextPainter CreateCellTextPainter(IExportGraphics graphics, bool blackWhiteMode);
		protected abstract PrintCellBorderPainter CreateCellBorderPainter(TileLayout.TileLayout layout, IExportGraphics graphics, DocumentLayoutUnitConverter layoutUnitConverter);
		/// <summary>
		/// The tagged path makes three passes: non-text content for single cells, non-text content
		/// for ranges, then text for cells. As a result, all backgrounds, icons, bars, sparklines
		/// and diagonal borders are painted before any text.
		/// </summary>
		void ExportPaneContent(Pane pane, PrintCellBorderPainter borderPainter) {
			PdfSpreadsheetGraphics pdfG = graphics as PdfSpreadsheetGraphics;
			// pdfG is null on any non-PDF surface, which then takes the untagged path.
			if (pdfG != null && pdfG.ExportDocument.Tagged) {
				LayoutTileCellPdfPainterEnumerator layoutEnumerator = new LayoutTileCellPdfPainterEnumerator(pane.Bounds, worksheetLayout, pane.TopLeft, pane.BottomRight);
				layoutEnumerator.ForEachTileCell((cell, cellPosition, bounds, tile, layoutPosition) => ExportTaggedCell(cell, cellPosition, bounds, tile, layoutPosition, pane, borderPainter, null, ExportContentType.NonText), BlackAndWhiteMode);
				layoutEnumerator.ForEachTileRange((range, cellRange, cellPosition, bounds, tile) => ExportTaggedRange(range, cellRange, cellPosition, bounds, pane, tile, borderPainter, ExportContentType.NonText));
				layoutEnumerator.ForEachTaggedTileCell((cell, cellPosition, bounds, tile, layoutPosition, cellInfo) => ExportTaggedCell(cell, cellPosition, bounds, tile, layoutPosition, pane, borderPainter, cellInfo, ExportContentType.Text), BlackAndWhiteMode);
			} else {
				LayoutTileCellPainterEnumerator layoutEnumerator = new LayoutTileCellPainterEnumerator(pane.Bounds, worksheetLayout, pane.TopLeft, pane.BottomRight);
				layoutEnumerator.ForEachTileCell((cell, cellPosition, bounds, tile, layoutPosition) => ExportCell(cell, cellPosition, bounds, tile, layoutPosition, pane, borderPainter), BlackAndWhiteMode);
				layoutEnumerator.ForEachTileRange((range, cellRange, cellPosition, bounds, tile) => ExportRange(range, cellRange, cellPosition, bounds, pane, tile, borderPainter));
			}
		}
		void ExportTaggedCell(LayoutTileCell layoutCell, CellPosition cellPosition, Rectangle cellBounds, LayoutTile tile, LayoutPosition layoutPosition, Pane pane, PrintCellBorderPainter borderPainter, LayoutCellInfo cellInfo, ExportContentType type) {
			// Merged cells are left out, except in the text pass when the cell info carries a
			// long-text range.
			if (layoutCell == null || !layoutCell.IsMergedCell || (type == ExportContentType.Text && cellInfo?.LongTextRange != null)) {
				InsideTable = cellInfo?.InsideTable ?? false;
				// The begin and end hooks bracket this cell's content so that a subclass can open
				// and close structure around it.
				if(InsideTable)
					BeginAccessibleTableObjects(cellInfo);
				if (!BlackAndWhiteMode && type == ExportContentType.NonText)
					ExportItemBackground(layoutCell, cellPosition, cellBounds, tile, layoutPosition, pane);
				// Half the cell width is the text centre, relative to the cell; for example, a
				// width of 80 gives 40. PrepareTextBounds uses it only for centre-aligned text.
				ExportItemTaggedContent(layoutCell, cellPosition, cellBounds, cellBounds.Width / 2, borderPainter, pane, cellInfo, type);
				if (InsideTable)
					EndAccessibleTableObjects(cellInfo);
			}
		}
		void ExportCell(LayoutTileCell layoutCell, CellPosition cellPosition, Rectangle cellBounds, LayoutTile tile, LayoutPosition layoutPosition, Pane pane, PrintCellBorderPainter borderPainter) {
			if (layoutCell == null || !layoutCell.IsMergedCell) {
				if (!BlackAndWhiteMode)
					ExportItemBackground(layoutCell, cellPosition, cellBounds, tile, layoutPosition, pane);
				ExportItemContent(layoutCell, cellPosition, cellBounds, cellBounds.Width / 2, borderPainter, pane);
			}
		}
		void ExportTaggedRange(LayoutTileRange layoutTileRange, CellRange cellRange, CellPosition cellPosition, Rectangle cellBounds, Pane pane, LayoutTile tile, PrintCellBorderPainter borderPainter, ExportContentType type) {
			// Ranges that do not overlap this pane's cell range are left out entirely.
			if (pane.Range.Intersects(cellRange)) {
				if (!this.BlackAndWhiteMode && type == ExportContentType.NonText)
					ExportItemBackground(layoutTileRange, cellPosition, cellBounds, tile, LayoutPosition.Empty, pane);
				// Ranges centre their text on their own TextCenterX rather than on half the tile
				// width.
				ExportItemTaggedContent(layoutTileRange, cellPosition, cellBounds, layoutTileRange.TextCenterX, borderPainter, pane, null, type);
			}
		}
		void ExportRange(LayoutTileRange layoutTileRange, CellRange cellRange, CellPosition cellPosition, Rectangle cellBounds, Pane pane, LayoutTile tile, PrintCellBorderPainter borderPainter) {
			if (pane.Range.Intersects(cellRange)) {
				if (!this.BlackAndWhiteMode)
					ExportItemBackground(layoutTileRange, cellPosition, cellBounds, tile, LayoutPosition.Empty, pane);
				ExportItemContent(layoutTileRange, cellPosition, cellBounds, layoutTileRange.TextCenterX, borderPainter, pane);
			}
		}
		/// <summary>
		/// The fill is resolved in order: first the cell's own display-format fill; if it has none
		/// and the cell has range formats, the first range format that has a fill, painted across
		/// the whole range; otherwise the empty-cell fill. A null cell uses the empty-cell fill.
		/// </summary>
		void ExportItemBackground(LayoutTileCell layoutCell, CellPosition cellPosition, Rectangle cellBounds, LayoutTile tile, LayoutPosition layoutPosition, Pane pane) {
			LayoutCellFill fill = worksheetLayout.EmptyCell.DisplayFormat.Fill;
			if (layoutCell != null) {
				if (layoutCell.DisplayFormat != null && layoutCell.DisplayFormat.Fill != null)
					fill = layoutCell.DisplayFormat.Fill;
				else if (layoutCell.HasRangeFormat) {
					LayoutRangeFormat rangeFormat = tile.GetRangeFormat(layoutPosition, (LayoutRangeFormat value) => { return value.Fill != null; });
					if (rangeFormat != null) {
						// The range fill covers the range's absolute bounds but is clipped to this
						// cell, so each cell paints only its own part of the range.
						ExportRangeFormatBackground(rangeFormat, cellPosition, cellBounds, pane);
						return;
					}
				}
			}
			// Here the fill covers the whole cell but is clipped to the part of the cell that
			// overlaps the pane.
			Rectangle fillBounds = Rectangle.Intersect(pane.Bounds, cellBounds);
			ExportItemBackgroundCore(fill, cellPosition, cellBounds, fillBounds);
		}
		void ExportRangeFormatBackground(LayoutRangeFormat rangeFormat, CellPosition cellPosition, Rectangle cellBounds, Pane pane) {
			LayoutCellFill fill = rangeFormat.Fill;
			if (fill == null)
				return;
			Rectangle fillBounds = worksheetLayout.GetAbsoluteBounds(rangeFormat.TopLeft, rangeFormat.BottomRight, pane);
			ExportItemBackgroundCore(fill, cellPosition, fillBounds, cellBounds);
		}
		/// <summary>
		/// Zero-width or zero-height fill areas draw nothing. The clip is widened by the fill
		/// painter before drawing, and the previous clip is restored even if drawing throws.
		/// </summary>
		void ExportItemBackgroundCore(LayoutCellFill fill, CellPosition cellPosition, Rectangle fillBounds, Rectangle clipBounds) {
			if (fillBounds.Width == 0 || fillBounds.Height == 0)
				return;
			if (fill != null && fill.IsVisible) {
				clipBounds = fillPainter.ExpandBounds(clipBounds);
				RectangleF oldBounds = graphics.ClipBounds;
				graphics.ClipBounds = clipBounds;
				try {
					fillPainter.Draw(fillBounds, fill);
				}
				finally {
					graphics.ClipBounds = oldBounds;
				}
			}
		}
		/// <summary>
		/// In the text pass, a cell whose info carries a long-text range draws that range's text
		/// within the range bounds instead of its own text.
		/// </summary>
		void ExportItemTaggedContent(LayoutTileCell layoutCell, CellPosition cellPosition, Rectangle cellBounds, int textCenterX, PrintCellBorderPainter borderPainter, Pane pane, LayoutCellInfo cellInfo, ExportContentType type) {
			if (layoutCell == null)
				return;
			if(type == ExportContentType.Text && cellInfo?.LongTextRange != null) {
				LayoutTileRange longTextRange = cellInfo.LongTextRange;
				Rectangle bounds = GetTextBounds(longTextRange, cellInfo.LongTextRangeBounds, longTextRange.TextCenterX);
				ExportItemContentCore(pane, borderPainter, longTextRange, longTextRange.TextFormat, cellPosition, cellInfo.LongTextRangeBounds, bounds, type);
			}
			else {
				Rectangle bounds = GetTextBounds(layoutCell, cellBounds, textCenterX);
				ExportItemContentCore(pane, borderPainter, layoutCell, layoutCell.TextFormat, cellPosition, cellBounds, bounds, type);
			}
		}
		void ExportItemContent(LayoutTileCell layoutCell, CellPosition cellPosition, Rectangle cellBounds, int textCenterX, PrintCellBorderPainter borderPainter, Pane pane) {
			if (layoutCell == null)
				return;
			Rectangle bounds = GetTextBounds(layoutCell, cellBounds, textCenterX);
			ExportItemContentCore(pane, borderPainter, layoutCell, layoutCell.TextFormat, cellPosition, cellBounds, bounds, ExportContentType.All);
		}
		void ExportItemContentCore(Pane pane, PrintCellBorderPainter borderPainter, LayoutTileCell layoutCell, LayoutCellTextFormat format, CellPosition cellPosition, Rectangle bounds, Rectangle textBounds, ExportContentType type) {
			// The clip is the overlap of the pane and the item bounds, so content that spills past
			// either one is cut off.
			RectangleF clipBounds = RectangleF.Intersect(pane.Bounds, bounds);
			RectangleF oldBounds = graphics.ClipBounds;
			graphics.ClipBounds = clipBounds;
			try {
				// All is used by the untagged path and paints non-text items, then diagonal
				// borders, then text on top.
				switch (type) {
					case ExportContentType.All:
						ExportLayoutNoTextItems(layoutCell, format, cellPosition, bounds);
						borderPainter.DrawDiagonalBorders(layoutCell, bounds);
						ExportLayoutTextItem(layoutCell, format, cellPosition, bounds, textBounds);
						break;
					case ExportContentType.Text:
						ExportLayoutTextItem(layoutCell, format, cellPosition, bounds, textBounds);
						break;
					case ExportContentType.NonText:
						ExportLayoutNoTextItems(layoutCell, format, cellPosition, bounds);
						borderPainter.DrawDiagonalBorders(layoutCell, bounds);
						break;
				}
			} finally {
				graphics.ClipBounds = oldBounds;
			}
		}
		/// <summary>
		/// Without a text format, the whole item bounds are used. Otherwise, the format's
		/// item-relative text bounds are recentred if needed and shifted by the item origin: bounds
		/// at (100,50) and text bounds (5,2,30,10) give (105,52,30,10).
		/// </summary>
		Rectangle GetTextBounds(LayoutTileCell layoutTileObject, Rectangle bounds, int textCenterX) {
			Rectangle textBounds;
			LayoutCellTextFormat format = layoutTileObject.TextFormat;
			if (format == null)
				textBounds = bounds;
			else {
				textBounds = PrepareTextBounds(layoutTileObject, format.TextBounds, textCenterX);
				textBounds.Offset(bounds.X, bounds.Y);
			}
			return textBounds;
		}
		void ExportLayoutNoTextItems(LayoutTileCell layoutTileCell, LayoutCellTextFormat format, CellPosition position, Rectangle cellBounds) {
			if (layoutTileCell.DisplayFormat != null && layoutTileCell.PaintedCFInfo != null)
				ExportIconSetAndDataBarCFs(layoutTileCell, format, position, cellBounds);
			if (layoutTileCell.HasSparkline)
				ExportSparklines(layoutTileCell, position, cellBounds);
		}
		void ExportLayoutTextItem(LayoutTileCell layoutTileCell, LayoutCellTextFormat format, CellPosition position, Rectangle cellBounds, Rectangle textBounds) {
			// Text is drawn only if its bounds are non-empty, the format has text, values are
			// shown, and the cell is not covered by long text.
			if (textBounds.Width > 0 && textBounds.Height > 0 && format != null && format.HasText && layoutTileCell.ShowValues && !layoutTileCell.CoveredByLongText)
				ExportText(layoutTileCell, format, textBounds);
		}
		protected virtual void ExportIconSetAndDataBarCFs(LayoutTileCell layoutCell, LayoutCellTextFormat format, CellPosition position, Rectangle cellBounds) {
			PrecalculatedFormatting precalculatedFormatting = layoutCell.DisplayFormat;
			LayoutCellConditionalFormattingsInfo cfInfo = layoutCell.PaintedCFInfo;
			Worksheet sheet = worksheetLayout.Worksheet;
			PrintConditionalFormattingPainter painter = CreateCFPainter(sheet);
			painter.CellPosition = position;
			painter.CellValue = layoutCell.Value;
			painter.Alignment = precalculatedFormatting.Alignment;
			painter.HasRotatedText = RotatedTextUtils.IsRotated(precalculatedFormatting.Alignment.TextRotation);
			int gap = worksheetLayout.TextBoundsCalculator.CalcColumnGap(precalculatedFormatting);
			// The gap is removed from both sides. Math.Max keeps the width from going negative: a
			// width of 10 with a gap of 6 gives 0 rather than -2.
			painter.Bounds = new Rectangle(cellBounds.X + gap, cellBounds.Y, Math.Max(0, cellBounds.Width - gap * 2), cellBounds.Height);
			// The data bar is drawn before the icon set, so the icon paints over the bar where the
			// two overlap.
			painter.Visit(cfInfo.GetDataBar(sheet));
			painter.Visit(cfInfo.GetIconSet(sheet));
		}
		protected virtual PrintConditionalFormattingPainter CreateCFPainter(Worksheet sheet) {
			if (IsPdfExport)
				return new PdfConditionalFormattingPainter(sheet, graphics, DocumentModel.LayoutUnitConverter);
			else
				return new PrintConditionalFormattingPainter(sheet, graphics, DocumentModel.LayoutUnitConverter);
		}
		void ExportSparklines(LayoutTileCell layoutTileCell, CellPosition position, Rectangle cellBounds) {
			// Without a registered sparkline image service, sparklines are not drawn.
			ISparklineImageService service = DocumentModel.GetService<ISparklineImageService>();
			if (service == null)
				return;
			PrintSparklinePainter painter;
			if (IsPdfExport)
				painter = new PdfSparklinePainter(service, graphics, LayoutUnitConverter);
			else
				painter = new PrintSparklinePainter(service, graphics, LayoutUnitConverter);
			painter.Export(worksheetLayout.Worksheet, position, cellBounds);
		}
		void ExportText(LayoutTileCell layoutCell, LayoutCellTextFormat format, Rectangle textBounds) {
			cellTextPainter.Export(layoutCell, format, textBounds);
		}
		/// <summary>
		/// Centre-aligned text is recentred on textCenterX with its width rounded up to an even
		/// number. For example, width 31 and centre 40 give a half width of 16, X of 24 and width
		/// of 32. Other alignments return the bounds unchanged.
		/// </summary>
		Rectangle PrepareTextBounds(LayoutTileCell layoutTileCell, Rectangle textBounds, int textCenterX) {
			DXStringFormat format = layoutTileCell.TextFormat.StringFormat;
			if (format != null && format.Alignment == DXStringAlignment.Center) {
				int halfWidth = (textBounds.Width + 1) / 2;
				textBounds.X = textCenterX - halfWidth;
				textBounds.Width = halfWidth * 2;
			}
			return textBounds;
		}
		/// <summary>
		/// Drawings are clipped to the pane. The painter type depends on whether this exporter is a
		/// PdfWorksheetExporter, not on IsPdfExport.
		/// </summary>
		void ExportDrawings(Pane pane) {
			DrawingPainterBase painter;
			RectangleF oldBounds = graphics.ClipBounds;
			try {
				this.graphics.ClipBounds = pane.Bounds;
				if (this is PdfWorksheetExporter)
					painter = new PdfDrawingPainter(DocumentModel, graphics);
				else
					painter = new PrintDrawingPainter(DocumentModel, graphics);
				foreach (DrawingBox drawingBox in worksheetLayout.GetDrawingBoxes(pane))
					painter.Draw(drawingBox);
			} finally {
				graphics.ClipBounds = oldBounds;
			}
		}
		/// <summary>
		/// These hooks are empty by default. They are called around tagged cell content only when
		/// the cell info marks the cell as inside a table.
		/// </summary>
		protected virtual void BeginAccessibleTableObjects(LayoutCellInfo tableInfo) { }
		protected virtual void EndAccessibleTableObjects(LayoutCellInfo tableInfo) { }
	}
	#endregion

	#region PrintSparklinePainter
	/// <summary>
	/// Draws each sparkline anchored at a cell as an image that fills the cell bounds.
	/// </summary>
	public class PrintSparklinePainter {
		readonly ISparklineImageService service;
		readonly IExportGraphics graphics;
		readonly DocumentLayoutUnitConverter layoutUnitConverter;

		public PrintSparklinePainter(ISparklineImageService service, IExportGraphics graphics, DocumentLayoutUnitConverter layoutUnitConverter) {
			this.service = service;
			this.graphics = graphics;
			this.layoutUnitConverter = layoutUnitConverter;
		}
		protected IExportGraphics Graphics { get { return graphics; } }

		/// <summary>
		/// Scans every sparkline in every group on the sheet for each cell, and draws each one
		/// whose position equals that cell.
		/// </summary>
		public void Export(Worksheet sheet, CellPosition position, Rectangle cellBounds) {
			foreach (SparklineGroup group in sheet.SparklineGroups)
				foreach (ModelSparkline sparkline in group.Sparklines)
					if (sparkline.Position.EqualsPosition(position))
						ExportSparkline(group, sparkline, cellBounds);
		}
		/// <summary>
		/// Virtual so that a subclass can wrap the drawing; the base version draws directly.
		/// </summary>
		protected virtual void ExportSparkline(SparklineGroup group, ModelSparkline sparkline, Rectangle cellBounds) {
			ExportSparklineCore(group, sparkline, cellBounds);
		}
		protected void ExportSparklineCore(SparklineGroup group, ModelSparkline sparkline, Rectangle cellBounds) {
			// If the service returns a null image, nothing is drawn.
			DXImage image = service.GetImage(group, sparkline, cellBounds, layoutUnitConverter);
			if (image != null) {
				graphics.DrawImage(image, cellBounds);
			}
		}
	}
	#endregion
}
