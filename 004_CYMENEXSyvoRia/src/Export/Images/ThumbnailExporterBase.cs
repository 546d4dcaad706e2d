/*
 * Renders a worksheet print range or a chartsheet into a thumbnail image of a fixed pixel width
 * and height, written to an OfficeImage, a file or a stream. ThumbnailExporterBase turns the
 * thumbnail options into fixed export options (gridlines, headings and drawing objects on, grey
 * gridlines) and, when stretching, computes per-axis factors that map the page onto the target
 * size. The worksheet exporter trims the print range by a column and row offset before handing it
 * to the base image pipeline. The chartsheet exporter installs the print layout manager and swaps
 * the document's chart image service while laying out and painting, restoring both afterwards. The
 * painter classes draw borders and heading lines with separate horizontal and vertical
 * thicknesses.
 */
using System;
using System.Collections.Generic;
using System.IO;
using CYMENEX.SyvoRia.Model;
using static CYMENEX.XtraPrinting.Native.ServiceContainerExtensions;

using Color = System.Drawing.Color;
using RectangleF = System.Drawing.RectangleF;
using DXColor = CYMENEX.Utils.DXColor;
using DXImage = CYMENEX.Drawing.DXImage;
using DXPen = CYMENEX.Drawing.DXPen;
using OfficeImage = CYMENEX.Office.Utils.OfficeImage;
using DocumentLayoutUnitConverter = CYMENEX.Office.Layout.DocumentLayoutUnitConverter;
using XlBorderLineStyle = CYMENEX.Export.Xl.XlBorderLineStyle;
using SheetThumbnailOptions = CYMENEX.Spreadsheet.SheetThumbnailOptions;
using WorksheetThumbnailOptions = CYMENEX.Spreadsheet.WorksheetThumbnailOptions;
using ImageFileFormat = CYMENEX.Spreadsheet.ImageFileFormat;
using ChartsheetLayout = CYMENEX.SyvoRia.TileLayout.Print.ChartsheetLayout;
using ChartsheetLayoutCalculator = CYMENEX.SyvoRia.TileLayout.Print.ChartsheetLayoutCalculator;
using DrawingBox = CYMENEX.SyvoRia.TileLayout.Print.DrawingBox;
using WorksheetLayout = CYMENEX.SyvoRia.TileLayout.Print.WorksheetLayout;
using IChartImageService = CYMENEX.SyvoRia.Services.IChartImageService;
using RangeImageChartImageService = CYMENEX.SyvoRia.Services.Implementation.RangeImageChartImageService;
using CachedGridLinePainter = CYMENEX.SyvoRia.Drawing.CachedGridLinePainter;
using CachedLinePainter = CYMENEX.SyvoRia.Drawing.CachedLinePainter;
using SpreadsheetPatternLinePainter = CYMENEX.SyvoRia.Drawing.SpreadsheetPatternLinePainter;
using PdfHeadingPainter = CYMENEX.SyvoRia.Export.Pdf.PdfHeadingPainter;

namespace CYMENEX.SyvoRia.Export.Images {
	#region ThumbnailExporterBase
	public abstract class ThumbnailExporterBase : RangeImageExporterBase {
		readonly int width;
		readonly int height;
		/// <summary>
		/// When true, the page is scaled independently on each axis to fill width × height exactly.
		/// </summary>
		readonly bool stretch;
		protected ThumbnailExporterBase(DocumentModel documentModel, SheetThumbnailOptions options, int width, int height)
			: base(documentModel) {
			this.width = width;
			this.height = height;
			this.stretch = options.Stretch;
			this.Options = CreateExporterOptions(options);
		}
		/// <summary>
		/// Border thickness correction is disabled whenever stretching is on, and enabled
		/// otherwise.
		/// </summary>
		protected override bool CorrectBorderThickness { get { return !stretch; } }
		/// <summary>
		/// Only background, resolution and scale come from the caller; black-and-white is always
		/// off and gridlines, headings and drawing objects are always on.
		/// </summary>
		ImageExporterOptions CreateExporterOptions(SheetThumbnailOptions options) {
			ImageExporterOptions result = new ImageExporterOptions();
			result.BackgroundColor = options.BackgroundColor;
			result.BlackAndWhite = false;
			result.ExportDrawingObjects = true;
			result.ExportGridlines = true;
			result.ExportHeadings = true;
			result.GridlineColor = DXColor.FromArgb(128, 128, 128);
			result.Resolution = options.Resolution;
			result.Scale = options.Scale;
			return result;
		}
		/// <summary>
		/// The bitmap is always width × height; only the scale factors change when stretching is
		/// on.
		/// </summary>
		protected override BitmapInfo GetBitmapInfo(int pageWidth, int pageHeight, float scaleFactor) {
			float scaleFactorX = scaleFactor;
			float scaleFactorY = scaleFactor;
			float stretchFactorX = 1;
			float stretchFactorY = 1;
			// Example: target 200×100, page 400×400, scaleFactor 1 gives stretch factors 0.5 and
			// 0.25 and final scale factors 0.5 and 0.25, so the page fills the bitmap with a
			// distorted aspect ratio.
			if (this.stretch) {
				stretchFactorX = (float)this.width / (float)pageWidth;
				stretchFactorY = (float)this.height / (float)pageHeight;
				scaleFactorX *= stretchFactorX;
				scaleFactorY *= stretchFactorY;
			}
			return new BitmapInfo(this.width, this.height, scaleFactorX, scaleFactorY) { StretchFactorX = stretchFactorX, StretchFactorY = stretchFactorY };
		}
	}
	#endregion
	#region ThumbnailExporter
	public class ThumbnailExporter : ThumbnailExporterBase {
		#region Fields
		readonly Worksheet worksheet;
		#endregion
		public ThumbnailExporter(Worksheet worksheet, WorksheetThumbnailOptions options, int width, int height)
			: base(worksheet.Workbook, options, width, height) {
			this.worksheet = worksheet;
		}
		/// <summary>
		/// The offsets can move the top-left corner of the sheet's print range; the bottom-right
		/// corner stays fixed.
		/// </summary>
		public OfficeImage CreateThumbnail(int columnOffset, int rowOffset, ImageFileFormat format) {
			CellRange printRange = GetPrintRangeWithOffset(columnOffset, rowOffset);
			return CreateOfficeImage(printRange, format);
		}
		CellRange GetPrintRangeWithOffset(int columnOffset, int rowOffset) {
			CellRange innerRange = this.worksheet.GetPrintRange();
			int columnIndex = innerRange.LeftColumnIndex;
			// An offset replaces the start only if it lies before the right edge. Example: print
			// columns 2..10, offset 5 starts at column 5; offset 10 or 12 keeps column 2. Rows
			// follow the same rule against the bottom edge.
			if (columnOffset != columnIndex && columnOffset < innerRange.RightColumnIndex)
				columnIndex = columnOffset;
			int rowIndex = innerRange.TopRowIndex;
			if (rowOffset != rowIndex && rowOffset < innerRange.BottomRowIndex)
				rowIndex = rowOffset;
			// The original top-left reference types are kept, so only the indices change.
			CellPosition cellPosition = new CellPosition(columnIndex, rowIndex, innerRange.TopLeft.ColumnType, innerRange.TopLeft.RowType);
			return new CellRange(innerRange.Worksheet, cellPosition, innerRange.BottomRight);
		}
		/// <summary>
		/// FileMode.Create overwrites an existing file; the stream is disposed even if rendering
		/// throws.
		/// </summary>
		public void CreateThumbnail(string fileName, ImageFileFormat format, int columnOffset, int rowOffset) {
			using (FileStream stream = System.IO.File.Open(fileName, System.IO.FileMode.Create)) {
				CreateThumbnail(stream, format, columnOffset, rowOffset);
			}
		}
		/// <summary>
		/// A null stream means nothing is rendered or written, and no exception is thrown.
		/// </summary>
		public void CreateThumbnail(Stream stream, ImageFileFormat format, int columnOffset, int rowOffset) {
			if (stream != null) {
				OfficeImage image = CreateThumbnail(columnOffset, rowOffset, format);
				using (Stream imageDataStream = GetOfficeImageStream(image, format)) {
					// If no image data stream is produced, the target stream is left untouched.
					if (imageDataStream != null)
						imageDataStream.CopyTo(stream);
				}
			}
		}
	}
	#endregion
	#region ChartSheetThumbnailExporter
	public class ChartSheetThumbnailExporter : ThumbnailExporterBase {
		readonly Chartsheet chartsheet;
		public ChartSheetThumbnailExporter(Chartsheet chartsheet, SheetThumbnailOptions options, int width, int height)
			: base(chartsheet.Workbook, options, width, height) {
			this.chartsheet = chartsheet;
		}
		public OfficeImage CreateThumbnail(ImageFileFormat format) {
			// A chartsheet has no cell range, so null is passed as the print range; a null image
			// from GetImage is passed on as a null OfficeImage.
			DXImage image = GetImage(null, format, false);
			return image != null ? OfficeImage.CreateImage(image) : null;
		}
		public void CreateThumbnail(string fileName, ImageFileFormat format) {
			using (FileStream stream = File.Open(fileName, FileMode.Create)) {
				CreateThumbnail(stream, format);
			}
		}
		public void CreateThumbnail(Stream stream, ImageFileFormat format) {
			if (stream != null) {
				OfficeImage image = CreateThumbnail(format);
				using (Stream imageDataStream = GetOfficeImageStream(image, format)) {
					if (imageDataStream != null)
						imageDataStream.CopyTo(stream);
				}
			}
		}
		/// <summary>
		/// The layout is calculated and painted while the print layout manager is set; the finally
		/// block removes it on every exit, including the early null returns.
		/// </summary>
		internal override DXImage GetImage(CellRange printRange, ImageFileFormat format, bool displayAsScreen) {
			DocumentModel.SetPrintLayoutManager();
			try {
				ChartsheetLayout chartsheetLayout = CalculateChartsheetLayout();
				if (chartsheetLayout == null)
					return null;
				DrawingBox drawingBox = chartsheetLayout.DrawingBox as DrawingBox;
				if (drawingBox == null)
					return null;
				float resolution = Options.Resolution;
				System.Drawing.Size headingSize = chartsheetLayout.PageInfo.HeadingSize;
				// Example: Scale 50 gives a factor of 0.5.
				float scaleFactor = Options.Scale / 100f;
				// Computes the chart's drawing-box width plus the heading width in layout units at
				// the given scale and resolution; the next call does the same for the height.
				float imageWidth = RangeImageGridCalculator.GetImageSizeInLayoutUnits(DocumentModel, drawingBox.Bounds.Width,
					headingSize.Width, scaleFactor, resolution, false);
				float imageHeight = RangeImageGridCalculator.GetImageSizeInLayoutUnits(DocumentModel, drawingBox.Bounds.Height,
					headingSize.Height, scaleFactor, resolution, false);
				Func<float, int> getDimensionInPixelsCore = value => ConvertToPixels(value, resolution);
				// The pixel sizes computed here only feed the stretch factors; the bitmap itself
				// is created with the thumbnail width and height that GetBitmapInfo returns.
				BitmapInfo info = GetBitmapInfo(getDimensionInPixelsCore(imageWidth), getDimensionInPixelsCore(imageHeight), scaleFactor);
				DXImage result = CreateImage(Options.Resolution, info.Width, info.Height, format);
				// The graphics object is disposed before the image is returned, so all painting is
				// complete when the caller gets it.
				using (ImageGraphics imageGraphics = CreateGraphics(result, headingSize, info, 0)) {
					PrintDrawingPainter painter = new PrintDrawingPainter(DocumentModel, imageGraphics);
					painter.Draw(drawingBox);
				}
				return result;
			}
			finally {
				DocumentModel.RemovePrintLayoutManager();
			}
		}
		/// <summary>
		/// Lays out the chartsheet with the document's chart image service temporarily replaced by
		/// a RangeImageChartImageService that wraps the previous one.
		/// </summary>
		ChartsheetLayout CalculateChartsheetLayout() {
			ChartsheetLayout chartsheetLayout = new ChartsheetLayout(chartsheet);
			ChartsheetLayoutCalculator calculator = new ChartsheetLayoutCalculator(chartsheetLayout);
			IChartImageService previousService = DocumentModel.GetService<IChartImageService>();
			try {
				// If no chart image service is registered, the layout is calculated without
				// swapping anything.
				if (previousService != null) {
					RangeImageChartImageService newService = new RangeImageChartImageService(previousService, false);
					DocumentModel.RemoveService<IChartImageService>();
					DocumentModel.AddService<IChartImageService>(newService);
				}
				calculator.Calculate();
			}
			finally {
				// The original service is re-registered even if Calculate throws, so the document
				// model is left with the same service it had before.
				if (previousService != null) {
					DocumentModel.RemoveService<IChartImageService>();
					DocumentModel.AddService<IChartImageService>(previousService);
				}
			}
			return chartsheetLayout;
		}
	}
	#endregion
	#region ThumbnailCellBorderPainter
	/// <summary>
	/// Uses the given thickness tables, keyed by line style, to set the width of each gridline and
	/// cached border line, with separate tables for horizontal and vertical lines.
	/// </summary>
	public class ThumbnailCellBorderPainter : ImageCellBorderPainter, IGridlinesColorAccessor {
		readonly Dictionary<XlBorderLineStyle, float> verticalLineThicknessTable;
		readonly Dictionary<XlBorderLineStyle, float> horizontalLineThicknessTable;
		public ThumbnailCellBorderPainter(TileLayout.TileLayout layout, ImageGraphics graphics, DocumentLayoutUnitConverter layoutUnitConverter, Color gridlinesColor,
			bool blackAndWhiteMode, Dictionary<XlBorderLineStyle, float> horizontalLineThicknessTable, Dictionary<XlBorderLineStyle, float> verticalLineThicknessTable)
			: base(layout, graphics, layoutUnitConverter, gridlinesColor, blackAndWhiteMode) {
			this.horizontalLineThicknessTable = horizontalLineThicknessTable;
			this.verticalLineThicknessTable = verticalLineThicknessTable;
		}
		/// <summary>
		/// The dictionary indexer throws KeyNotFoundException if the table has no entry for
		/// lineStyle, so each table must cover every line style that can reach these methods.
		/// </summary>
		protected override CachedGridLinePainter CreateHorizontalGridlinePainter(Layout.BorderLine gridLine, Color gridLineColor, XlBorderLineStyle lineStyle) {
			return new CachedGridLinePainter(HorizontalPainter, gridLine, gridLineColor, horizontalLineThicknessTable[lineStyle]);
		}
		protected override CachedGridLinePainter CreateVerticalGridlinePainter(Layout.BorderLine gridLine, Color gridLineColor, XlBorderLineStyle lineStyle) {
			return new CachedGridLinePainter(VerticalPainter, gridLine, gridLineColor, verticalLineThicknessTable[lineStyle]);
		}
		/// <summary>
		/// The cached border painter gets the horizontal table and the horizontal pattern painter,
		/// and shares this painter's Graphics; the vertical version below mirrors this with the
		/// vertical table and painter.
		/// </summary>
		protected override CachedLinePainter CreateHorizontalCachedBorderPainter(DocumentModel documentModel, TileLayout.TileLayout layout, 
			IDocumentModelSkinColorProvider skinColorProvider, bool blackAndWhiteMode) {
			return new ThumbnailCachedBorderPainter(DocumentModel, layout, HorizontalPainter, SkinColorProvider, blackAndWhiteMode, 
				horizontalLineThicknessTable) { Graphics = Graphics };
		}
		protected override CachedLinePainter CreateVerticalCachedBorderPainter(DocumentModel documentModel, TileLayout.TileLayout layout, 
			IDocumentModelSkinColorProvider skinColorProvider, bool blackAndWhiteMode) {
			return new ThumbnailCachedBorderPainter(DocumentModel, layout, VerticalPainter, SkinColorProvider, blackAndWhiteMode, 
				verticalLineThicknessTable) { Graphics = Graphics };
		}
	}
	#endregion
	#region ThumbnailCachedBorderPainter
	/// <summary>
	/// A print border painter whose line thickness per style comes from the table supplied by the
	/// caller.
	/// </summary>
	public class ThumbnailCachedBorderPainter : PrintCachedBorderPainter {
		public ThumbnailCachedBorderPainter(DocumentModel documentModel, TileLayout.TileLayout layout, SpreadsheetPatternLinePainter linePainter,
			IDocumentModelSkinColorProvider skinColorProvider, bool blackAndWhiteMode, Dictionary<XlBorderLineStyle, float> lineThicknessTable)
			: base(documentModel, layout, linePainter, skinColorProvider, blackAndWhiteMode) {
			LayoutLineThicknessTable = lineThicknessTable;
		}
	}
	#endregion
	#region ThumbnailHeadingPainter
	/// <summary>
	/// Heading painter that draws horizontal and vertical lines with their own black pens, so each
	/// axis can have its own thickness when the thumbnail is stretched.
	/// </summary>
	public class ThumbnailHeadingPainter : PdfHeadingPainter {
		public ThumbnailHeadingPainter(IExportGraphics graphics, System.Drawing.Rectangle clientBounds, System.Drawing.Size headingSize,
			WorksheetLayout layout, float penSize, bool useR1C1, float horizontalLinePenSize, float verticalLinePenSize)
			: base(graphics, clientBounds, headingSize, layout, penSize, useR1C1) {
			HorizontalLinePen = new DXPen(DXColor.Black, horizontalLinePenSize);
			VerticalLinePen = new DXPen(DXColor.Black, verticalLinePenSize);
		}
		DXPen HorizontalLinePen { get; }
		DXPen VerticalLinePen { get; }
		/// <summary>
		/// Chooses the pen by line direction: equal x means vertical, otherwise equal y means
		/// horizontal, and only diagonal lines use the base Pen. A zero-length line (both
		/// coordinates equal) takes the vertical pen.
		/// </summary>
		protected override void DrawLine(float x1, float y1, float x2, float y2) {
			if (x1 == x2)
				Graphics.DrawLine(VerticalLinePen, x1, y1, x2, y2);
			else {
				if (y1 == y2)
					Graphics.DrawLine(HorizontalLinePen, x1, y1, x2, y2);
				else 
					Graphics.DrawLine(Pen, x1, y1, x2, y2);
			}
		}
		/// <summary>
		/// Draws the four edges as separate lines so the top and bottom use the horizontal pen and
		/// the sides use the vertical pen, which a single rectangle call with one pen could not do.
		/// </summary>
		protected override void DrawRectangle(RectangleF rectangle) {
			Graphics.DrawLine(HorizontalLinePen, rectangle.X, rectangle.Y, rectangle.Right, rectangle.Y);
			Graphics.DrawLine(HorizontalLinePen, rectangle.X, rectangle.Bottom, rectangle.Right, rectangle.Bottom);
			Graphics.DrawLine(VerticalLinePen, rectangle.X, rectangle.Y, rectangle.X, rectangle.Bottom);
			Graphics.DrawLine(VerticalLinePen, rectangle.Right, rectangle.Y, rectangle.Right, rectangle.Bottom);
		}
	}
	#endregion
}
