/*
 * Renders a laid-out document to PDF by passing Painter drawing calls to a PdfRichGraphics
 * wrapper, while subclasses supply image streams and text drawing. During painting, callers add
 * pages with AddNewPage, record bookmark positions with AddAnchor and register link areas with
 * ExportBoxLinks. Dispose turns the qualifying anchors into named page destinations and
 * navigation-pane bookmarks, then finalizes the PDF. Every Push*Transform call saves the current
 * matrix on a stack that PopTransform restores, so pushes and pops must pair.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using CYMENEX.Data.Utils;
using CYMENEX.Drawing;
using CYMENEX.Drawing.Internal;
using CYMENEX.Office;
using CYMENEX.Office.Drawing;
using CYMENEX.Office.Drawing.Internals;
using CYMENEX.Office.Layout;
using CYMENEX.Office.Services.Implementation;
using CYMENEX.Office.Utils;
using CYMENEX.Office.Utils.Internal;
using CYMENEX.Pdf;
using CYMENEX.Printing.Core.NativePdfExport;
using CYMENEX.Utils;
using CYMENEX.Utils.Text;
using CYMENEX.XtraPrinting;
using CYMENEX.IxriVik.API.Layout;
using CYMENEX.IxriVik.Fields;
using CYMENEX.IxriVik.Layout;
using CYMENEX.IxriVik.Layout.Engine;
using CYMENEX.IxriVik.Model;
using CYMENEX.IxriVik.Native;
using CYMENEX.IxriVik.Services;
namespace CYMENEX.IxriVik {
	public abstract class PdfPainterBase : Painter {
		#region Fields
		/// <summary>
		/// PDF user space measures 1/72 inch; CreatePageDestinations divides layout coordinates by
		/// DpiY/72 using this value.
		/// </summary>
		const float defaultPageDpi = 72.0f;
		/// <summary>
		/// Stays null unless page-background printing is enabled and the page colour is neither
		/// transparent nor empty; AddNewPage fills each new page with it.
		/// </summary>
		DXSolidBrush backgroundBrush = null;
		DocumentLayout documentLayout;
		/// <summary>
		/// Names of bookmarks targeted by internal links. The comparer follows the document's
		/// case-sensitivity option, so ShouldCreateDestination matches names the way the document
		/// does.
		/// </summary>
		readonly HashSet<string> links;
		ILinkUpdater linkUpdater;
		/// <summary>
		/// Collected in paint order and consumed only in Dispose, when destinations and bookmarks
		/// are built.
		/// </summary>
		readonly IList<PdfAnchor> anchors = new List<PdfAnchor>();
		readonly Stack<DXMatrix> transformStack = new Stack<DXMatrix>();
		PdfRichGraphics graphics;
		#endregion
		protected PdfPainterBase(DocumentLayout documentLayout, PdfExportDocument exportDocument) {
			this.documentLayout = documentLayout;
			links = documentLayout.DocumentModel.BookmarkOptions.CaseSensitiveNames ? new HashSet<string>() : new HashSet<string>(StringComparer.OrdinalIgnoreCase);
			this.graphics = new PdfRichGraphics(exportDocument);
			Initialize();
		}
		#region Properties
		PdfExportDocument ExportDocument { get { return this.graphics.ExportDocument; } }
		protected override RectangleF RectangularClipBounds { get { return graphics.ClipBounds; } }
		protected BoxMeasurer Measurer { get { return documentLayout.Measurer; } }
		protected DocumentLayoutUnitConverter LayoutUnitConverter { get { return documentLayout.DocumentModel.LayoutUnitConverter; } }
		public override bool HyperlinksSupported { get { return true; } }
		public override int DpiY { get { return (int)documentLayout.DocumentModel.LayoutUnitConverter.Dpi; } }
		public DocumentLayout DocumentLayout {
			get { return documentLayout; }
			// Reassigning the same layout instance is ignored; a different one re-reads the link
			// updater and background colour.
			set {
				if (Object.ReferenceEquals(documentLayout, value))
					return;
				this.documentLayout = value;
				Initialize();
			}
		}
		public PdfRichGraphics PdfGraphics { get { return this.graphics; } }
		#endregion
		#region Painter overrides
		/// <summary>
		/// Requires documentLayout to be set; reads per-document services and the page background
		/// used by AddNewPage.
		/// </summary>
		void Initialize() {
			DocumentModel model = documentLayout.DocumentModel;
			this.linkUpdater = model.GetService<ILinkUpdater>();
			Color color = DXColor.Empty;
			if (model.PrintingOptions.EnablePageBackgroundOnPrint)
				color = model.GetColor(model.DocumentSettings.PageBackColorIndex);
			if(!DXColor.IsTransparentOrEmpty(color))
				this.backgroundBrush = dxPrimitivesCache.GetSolidBrush(color);
		}
		public override void DrawLine(DXPen pen, float x1, float y1, float x2, float y2) {
			this.graphics.DrawLines(pen, new PointF[] { new PointF(x1, y1), new PointF(x2, y2) });
		}
		public override void DrawLines(DXPen pen, PointF[] points) {
			this.graphics.DrawLines(pen, points);
		}
		public override void FillPath(DXBrush brush, DXGraphicsPath path) {
			this.graphics.FillPath(brush, path);
		}
		public override void DrawPath(DXPen pen, DXGraphicsPath path) {
			this.graphics.DrawPath(pen, path);
		}
		public override void DrawRectangle(DXPen pen, Rectangle bounds) {
			this.graphics.DrawRectangle(pen, bounds);
		}
		public override void DrawEllipse(DXPen pen, Rectangle bounds) {
			this.graphics.DrawEllipse(pen, bounds);
		}
		public override void FillEllipse(DXBrush brush, Rectangle bounds) {
			this.graphics.FillEllipse(brush, bounds);
		}
		public override void FillRectangle(Color color, Rectangle bounds) {
			using (DXSolidBrush brush = new DXSolidBrush(color))
				FillRectangle(brush, bounds);
		}
		public override void FillRectangle(DXBrush brush, Rectangle bounds) {
			// Zero-area fills are skipped outright; only exact zero is tested, so negative sizes
			// still reach the graphics.
			if (bounds.Width == 0 || bounds.Height == 0)
				return;
			this.graphics.FillRectangle(brush, bounds);
		}
		public override void FillPolygon(DXBrush brush, PointF[] points) {
			this.graphics.FillPolygon(brush, points);
		}
		/// <summary>
		/// With Prepend, the last matrix added acts first on points: shift the center to the
		/// origin, rotate, then shift back, so the rotation pivots on center.
		/// </summary>
		public override void PushRotationTransform(Point center, float angleInDegrees) {
			this.transformStack.Push(this.graphics.Transform);
			this.graphics.TranslateTransform(center.X, center.Y, Drawing.DXMatrixOrder.Prepend);
			this.graphics.RotateTransform(angleInDegrees, Drawing.DXMatrixOrder.Prepend);
			this.graphics.TranslateTransform(-center.X, -center.Y, Drawing.DXMatrixOrder.Prepend);
		}
		public override bool PushTransform(DXMatrix transformMatrix) {
			this.transformStack.Push(this.graphics.Transform);
			this.graphics.MultiplyTransform(transformMatrix, DXMatrixOrder.Prepend);
			return true;
		}
		/// <summary>
		/// Also pushes onto transformStack, so it must be undone with PopTransform like the
		/// overrides.
		/// </summary>
		public void PushScaleTransform(float scale) {
			this.transformStack.Push(this.graphics.Transform);
			this.graphics.ScaleTransform(scale, scale, Drawing.DXMatrixOrder.Prepend);
		}
		public override void DrawImage(OfficeImage img, Rectangle bounds) {
			DrawImageCore(img, bounds, bounds.Size, ImageSizeMode.Normal);
		}
		/// <summary>
		/// The clip is narrowed to bounds intersected with the current clip, so an image enlarged
		/// by the sizing mode shows only inside bounds; finally restores the clip even if drawing
		/// throws.
		/// </summary>
		public override void DrawImage(OfficeImage img, Rectangle bounds, Size imgActualSizeInLayoutUnits, ImageSizeMode sizing) {
			RectangleF oldClipBounds = this.graphics.ClipBounds;
			try {
				Rectangle imgInflatedBounds = Rectangle.Round(ImageTool.CalculateImageRectCore(bounds, imgActualSizeInLayoutUnits, sizing));
				Rectangle resultBounds = Rectangle.Intersect(bounds, Rectangle.Round(oldClipBounds));
				this.graphics.ClipBounds = resultBounds;
				DrawImageCore(img, imgInflatedBounds, imgActualSizeInLayoutUnits, sizing);
			}
			finally {
				this.graphics.ClipBounds = oldClipBounds;
			}
		}
		/// <summary>
		/// Tiled images bypass resizing and stream export. Others may be upscaled first, then
		/// embedded as their encoded stream when allowed, otherwise as the decoded image. Any
		/// exception is swallowed and a 1x1 bitmap is drawn over bounds instead, so one bad image
		/// does not stop the page.
		/// </summary>
		void DrawImageCore(OfficeImage img, Rectangle bounds, Size imgActualSizeInLayoutUnits, ImageSizeMode sizing) {
			try {
				if (sizing == ImageSizeMode.Tile) {
					DrawTiledImage(img.DXImage, bounds);
					return;
				}
				img = ResizeImage(img, bounds.Size, imgActualSizeInLayoutUnits);
				if (CanGetImageStream(img) && AllowedToExportImageStream(img))
					graphics.DrawImage(GetImageStream(img), bounds);
				else
					this.graphics.DrawImage(img.DXImage, bounds);
			}
			catch {
				using (DXBitmap bitmap = new DXBitmap(1, 1))
					this.graphics.DrawImage(bitmap, bounds);
			}
		}
		protected abstract bool CanGetImageStream(OfficeImage img);
		protected abstract System.IO.Stream GetImageStream(OfficeImage img);
		/// <summary>
		/// The brush transform maps image pixels to the image's actual size in layout units and
		/// starts the tiling at the top-left of bounds. Example: a 100-pixel-wide image whose
		/// actual width is 300 layout units gives scaleX 3.
		/// </summary>
		void DrawTiledImage(Drawing.DXImage img, Rectangle bounds) {
			using (DXTextureBrush brush = new DXTextureBrush(img, DXWrapMode.Tile)) {
				Size imageActualSize = ImageHelper.GetImageActualSize(img, Measurer.DocumentModel.LayoutUnitConverter);
				float scaleX = (float)imageActualSize.Width / img.Width;
				float scaleY = (float)imageActualSize.Height / img.Height;
				brush.Transform = new DXMatrix(scaleX, 0, 0, scaleY, bounds.X, bounds.Y);
				this.graphics.FillRectangle(brush, bounds);
			}
		}
		public override void DrawChart(object chartInstance, Rectangle bounds, ISpreadsheetChartModelService chartService) {
			// The chart is rendered at the pixel size of bounds, then drawn back into the
			// layout-unit bounds; a null image draws nothing.
			Rectangle bounds2Pixels = DocumentLayout.UnitConverter.LayoutUnitsToPixels(bounds);
			DXImage image = chartService.RenderAsImage(chartInstance, bounds2Pixels);
			if (image != null)
				graphics.DrawImage(image, bounds);
		}
		/// <summary>
		/// JPEG streams are always passed through; PNG only when the export supports transparency;
		/// every other format is drawn from the decoded image.
		/// </summary>
		bool AllowedToExportImageStream(OfficeImage img) {
			OfficeImageFormat rawFormat = img.RawFormat;
			if (rawFormat == OfficeImageFormat.Jpeg)
				return true;
			if (ExportDocument.SupportsTransparency)
				return (rawFormat == OfficeImageFormat.Png);
			return false;
		}
		OfficeImage ResizeImage(OfficeImage source, Size newSizeInLayoutUnits, Size imgActualSizeInLayoutUnits) {
			if (!ShouldResizeImage(source, newSizeInLayoutUnits, imgActualSizeInLayoutUnits))
				return source;
			return ResizeImageCore(source, newSizeInLayoutUnits);
		}
		/// <summary>
		/// Metafiles are never resized. A raster image is replaced only when the target is strictly
		/// larger in both dimensions: actual 100x100 and target 200x150 resizes, target 200x100
		/// does not.
		/// </summary>
		bool ShouldResizeImage(OfficeImage source, Size newSizeInLayoutUnits, Size imgActualSizeInLayoutUnits) {
			if (source.IsMetafile)
				return false;
			return newSizeInLayoutUnits.Width > imgActualSizeInLayoutUnits.Width && newSizeInLayoutUnits.Height > imgActualSizeInLayoutUnits.Height;
		}
		/// <summary>
		/// The source is redrawn at the target's pixel size onto a bitmap first cleared to white,
		/// so transparent areas become white; CreateBitmap keeps the source resolution.
		/// </summary>
		OfficeImage ResizeImageCore(OfficeImage image, Size newSizeInLayoutUnits) {
			Size newSize = LayoutUnitConverter.LayoutUnitsToPixels(newSizeInLayoutUnits);
			DXBitmap bounds_bitmap = CreateBitmap(image, newSize);
			using (IDXGraphics g = InternalOfficeImageHelper.CreateEnhancedDXGraphics(bounds_bitmap)) {
				g.Clear(Color.White);
				g.DrawImage(image.DXImage, new Rectangle(0, 0, newSize.Width, newSize.Height));
			}
			return OfficeImage.CreateImage(bounds_bitmap);
		}
		DXBitmap CreateBitmap(OfficeImage source, Size newSize) {
			float resolution = source.GetResolution();
			DXBitmap result = new DXBitmap(newSize.Width, newSize.Height);
			result.SetResolution(resolution, resolution);
			return result;
		}
		/// <summary>
		/// Returns SizeF.Empty when the font cache yields no FontInfo for the font.
		/// </summary>
		public override SizeF MeasureString(string text, Font font) {
			FontInfo fontInfo = GetFontInfo(font);
			if (fontInfo == null)
				return SizeF.Empty;
			return GetTextViewInfo(text, fontInfo, AdvancedCharacterMeasuringOptions.Empty).Size;
		}
		/// <summary>
		/// Without cached FontInfo the text goes straight to the PDF graphics with a solid brush of
		/// TextForeColor.
		/// </summary>
		public override void DrawString(string text, DXBrush brush, Font font, float x, float y) {
			FontInfo fontInfo = GetFontInfo(font);
			if (fontInfo != null)
				DrawStringCore(text, fontInfo, x, y, AdvancedCharacterMeasuringOptions.Empty);
			else
				graphics.DrawString(text, font, dxPrimitivesCache.GetSolidBrush(this.TextForeColor), x, y, PdfGraphicsTextOrigin.Default);
		}
		/// <summary>
		/// Only the rectangle's top-left corner is forwarded; text is drawn from that point.
		/// </summary>
		public override void DrawString(string text, FontInfo fontInfo, Rectangle rectangle, DXStringFormat stringFormat, AdvancedCharacterMeasuringOptions options, IWordBreakProvider workBreakProvider) {
			DrawStringCore(text, fontInfo, rectangle.X, rectangle.Y, options);
		}
		protected abstract void DrawStringCore(string text, FontInfo fontInfo, float x, float y, AdvancedCharacterMeasuringOptions options);
		/// <summary>
		/// Pixel-offset and smoothing state are not tracked here, so these push/pop overrides do
		/// nothing.
		/// </summary>
		public override void PopPixelOffsetMode() {
		}
		public override void PopSmoothingMode() {
		}
		public override void PushPixelOffsetMode(bool highQualtity) {
		}
		public override void PushSmoothingMode(bool highQuality) {
		}
		/// <summary>
		/// With Alternate fill, the area where the two rectangles overlap is outside the path. If
		/// the cell lies in the row, intersecting the clip leaves the row minus the cell: row x
		/// 0..100 and cell x 20..40 keep 0..20 and 40..100.
		/// </summary>
		public override void ExcludeCellBounds(Rectangle rect, Rectangle rowBounds) {
			List<RectangleF> bounds=new List<RectangleF>();
			bounds.Add(rect);
			bounds.Add(rowBounds);
			DXGraphicsPath path = new DXGraphicsPath(DXFillMode.Alternate);
			path.AddRectangles(bounds);
			this.graphics.IntersectClip(path);
		}
		public override void ResetCellBoundsClip() {
		}
		/// <summary>
		/// Points, heights and widths are left unsnapped, and the unit transforms below return
		/// their input unchanged.
		/// </summary>
		public override PointF GetSnappedPoint(PointF point) {
			return point;
		}
		public override void SnapHeights(float[] heights) {
		}
		public override void SnapWidths(float[] widths) {
		}
		public override void SetUriArea(string uri, RectangleF bounds) {
			graphics.SetUriArea(uri, bounds);
		}
		/// <summary>
		/// Resetting to identity, then multiplying by the saved matrix, restores it exactly;
		/// Stack.Pop throws InvalidOperationException when no push is outstanding.
		/// </summary>
		public override void PopTransform() {
			this.graphics.ResetTransform();
			this.graphics.MultiplyTransform(this.transformStack.Pop(), DXMatrixOrder.Prepend);
		}
		#endregion
		/// <summary>
		/// The background is filled right after the page is created, so content painted later lies
		/// on top of it.
		/// </summary>
		public void AddNewPage(Page page, int pageIndex) {
			this.graphics.AddPage(page.Bounds.Size, pageIndex, DpiY, false);
			if (this.backgroundBrush != null)
				this.graphics.FillRectangle(this.backgroundBrush, page.Bounds);
		}
		/// <summary>
		/// The anchor records ExportDocument.CurrentPage at call time, so it must come after
		/// AddNewPage for the page holding the bookmark. The link updater may replace the title.
		/// </summary>
		public void AddAnchor(Point point, string title, Bookmark bookmark) {
			if (linkUpdater != null)
				title = linkUpdater.ResolveBookmarkTitle(bookmark.Name, title);
			PdfAnchor pdfAnchor = new PdfAnchor(ExportDocument.CurrentPage, point, title, bookmark);
			anchors.Add(pdfAnchor);
		}
		#region Export box links
		/// <summary>
		/// A URL wins over an anchor. With a link updater and a non-empty URL, both are rewritten
		/// first, and an empty resulting URL makes this an internal link. Anchors used by links are
		/// recorded so ShouldCreateDestination always keeps them.
		/// </summary>
		public void ExportBoxLinks(Rectangle bounds, string url, string anchor) {
			if (linkUpdater != null && !String.IsNullOrEmpty(url)) {
				anchor = linkUpdater.UpdateLinkToPage(url, anchor);
				url = linkUpdater.UpdateLinkToUri(url);
			}
			if (!String.IsNullOrEmpty(url))
				SetUriArea(url, bounds);
			else if (!String.IsNullOrEmpty(anchor)) {
				SetLink(bounds, anchor);
				links.Add(anchor);
			}
		}
		void SetLink(RectangleF bounds, string destinationName) {
			graphics.SetLink(bounds, destinationName);
		}
		#endregion
		/// <summary>
		/// Destinations must exist before bookmarks, since AddBookmarksCore looks them up by name.
		/// Clearing graphics makes a second Dispose skip this block.
		/// </summary>
		protected override void Dispose(bool disposing) {
			if (disposing && graphics != null) {
				BookmarkOptions bookmarkOptions = this.documentLayout.DocumentModel.BookmarkOptions;
				PdfBookmarkDisplayMode displayMode = bookmarkOptions.DisplayBookmarksInPdfNavigationPane;
				bool displayUnreferenced = bookmarkOptions.DisplayUnreferencedPdfBookmarks;
				CreatePageDestinations(displayMode, displayUnreferenced);
				AddBookmarksInPdfNavigationPane(displayMode, displayUnreferenced);
				graphics.FinalizeDocument();
				graphics.Dispose();
				graphics = null;
			}
			base.Dispose(disposing);
		}
		protected override PointF[] TransformToLayoutUnits(PointF[] points) {
			return points;
		}
		protected override PointF[] TransformToPixels(PointF[] points) {
			return points;
		}
		protected override void SetClipBounds(RectangleF bounds) {
			this.graphics.ClipBounds = bounds;
		}
		protected FontInfo GetFontInfo(Font font) {
			FontCache fontCache = this.documentLayout.DocumentModel.FontCache;
			int index = fontCache.CalcFontIndex(font.Name, (int)(font.Size * 2), font.Bold, font.Italic, CharacterFormattingScript.Normal, false, false);
			return fontCache[index];
		}
		protected TextViewInfo GetTextViewInfo(string text, FontInfo fontInfo, AdvancedCharacterMeasuringOptions options) {
			TextViewInfo info = this.Measurer.TextViewInfoCache.TryGetTextViewInfo(text, fontInfo, options);
			if (info == null) {
				info = this.Measurer.CreateTextViewInfo(null, text, fontInfo, options);
				this.Measurer.TextViewInfoCache.AddTextViewInfo(text, fontInfo, info, options);
			}
			return info;
		}
		/// <summary>
		/// Layout coordinates become PDF points by dividing by DpiY/72, and y is flipped because
		/// PDF y runs up from the bottom. Example: DpiY 96 gives scale 1.333; location (96, 192)
		/// gives x 72 and y = CropBox.Height - 144. Repeated names overwrite, so the last anchor
		/// wins.
		/// </summary>
		void CreatePageDestinations(PdfBookmarkDisplayMode displayMode, bool displayUnreferenced) {
			foreach (PdfAnchor anchor in this.anchors) {
				if (!ShouldCreateDestination(anchor, displayMode, displayUnreferenced))
					continue;
				PdfPage page = anchor.Page;
				float scale = DpiY / defaultPageDpi;
				double offsetX = anchor.Location.X / scale;
				double offsetY = page.CropBox.Height - anchor.Location.Y / scale;
				ExportDocument.Document.Names.PageDestinations[anchor.Name] = new PdfXYZDestination(page, offsetX, offsetY, null);
			}
		}
		/// <summary>
		/// Anchors referenced by a link always qualify. Others qualify only in All mode with
		/// unreferenced bookmarks enabled, and only when not hidden.
		/// </summary>
		bool ShouldCreateDestination(PdfAnchor anchor, PdfBookmarkDisplayMode displayMode, bool displayUnreferenced) {
			if (links.Contains(anchor.Name))
				return true;
			return displayUnreferenced && displayMode == PdfBookmarkDisplayMode.All && !anchor.Hidden;
		}
		/// <summary>
		/// No outline is built when the export covers a page range; an unknown display mode raises
		/// an internal exception.
		/// </summary>
		void AddBookmarksInPdfNavigationPane(PdfBookmarkDisplayMode displayMode, bool displayUnreferenced) {
			if (!String.IsNullOrEmpty(ExportDocument.PageRange))
				return;
			switch (displayMode) {
				case PdfBookmarkDisplayMode.All: {
						AddAllBookmarks(displayMode, displayUnreferenced);
						break;
					}
				case PdfBookmarkDisplayMode.TocBookmarks:
					AddTocBookmarks();
					break;
				case PdfBookmarkDisplayMode.None:
					break;
				default:
					Exceptions.ThrowInternalException();
					break;
			}
		}
		/// <summary>
		/// The tree comes from the document model and the set of linked names, not from the
		/// collected anchors.
		/// </summary>
		void AddTocBookmarks() {
			BookmarkTreeCalculator calculator = new BookmarkTreeCalculator();
			BookmarkTree bookmarkTree = calculator.CalculateBookmarkTree(documentLayout.DocumentModel, links);
			AddBookmarksCore(bookmarkTree.Root.ChildNodes, ExportDocument.Bookmarks);
		}
		/// <summary>
		/// Uses the same filter as CreatePageDestinations, so every node added here has a
		/// destination; Level decides how AppendBookmarkNode nests entries.
		/// </summary>
		void AddAllBookmarks(PdfBookmarkDisplayMode displayMode, bool displayUnreferenced) {
			BookmarkTree tree = new BookmarkTree();
			foreach (PdfAnchor anchor in anchors) {
				if (!ShouldCreateDestination(anchor, displayMode, displayUnreferenced))
					continue;
				tree.AppendBookmarkNode(anchor.Title, anchor.Name, anchor.Level);
			}
			AddBookmarksCore(tree.Root.ChildNodes, ExportDocument.Bookmarks);
		}
		/// <summary>
		/// Walks the tree depth-first, keeping order, and mirrors each node as a PdfBookmark whose
		/// children are filled recursively.
		/// </summary>
		void AddBookmarksCore(IList<BookmarkNode> documentBookmarks, IList<PdfBookmark> pdfBookmarks) {
			for (int i = 0; i < documentBookmarks.Count; i++) {
				BookmarkNode topLevelOutline = documentBookmarks[i];
				PdfBookmark pdfBookmark = new PdfBookmark() {
					Title = topLevelOutline.Title,
					Destination = ExportDocument.Document.Names.PageDestinations[topLevelOutline.Name]
				};
				pdfBookmarks.Add(pdfBookmark);
				AddBookmarksCore(topLevelOutline.ChildNodes, pdfBookmark.Children);
			}
		}
		/// <summary>
		/// Fill and border use one rounded path, with the border drawn after the fill so it stays
		/// visible.
		/// </summary>
		public void DrawRoundedRectangle(Rectangle bounds, Color fillColor, Color borderColor, int radius) {
			CommentPainter painter = new CommentPainter();
			DXGraphicsPath path = painter.CreatePathRoundedRectangle(bounds, radius);
			this.graphics.FillPath(base.GetBrush(fillColor), path);
			this.graphics.DrawPath(base.GetPen(borderColor), path);
		}
		/// <summary>
		/// Captures bookmark data at paint time, so Dispose can work without re-reading the model.
		/// </summary>
		class PdfAnchor {
			readonly bool hidden;
			readonly int level;
			readonly string title;
			readonly string name;
			readonly PointF location;
			readonly PdfPage page;
			public PdfAnchor(PdfPage page, PointF location, string title, Bookmark bookmark) {
				this.page = page;
				this.location = location;
				this.title = title;
				this.name = bookmark.Name;
				this.hidden = bookmark.IsHidden;
				// Outline level comes from the paragraph only when the bookmark starts and ends in
				// the same paragraph; otherwise it stays 0.
				if (bookmark.Interval.Start.ParagraphIndex == bookmark.Interval.End.ParagraphIndex)
					this.level = bookmark.Interval.Start.Paragraph.OutlineLevel;
			}
			public PdfPage Page { get { return page; } }
			public PointF Location { get { return location; } }
			public int Level { get { return level; } }
			public string Title { get { return title; } }
			public string Name { get { return name; } }
			public bool Hidden { get { return hidden; } }
		}
	}
}
