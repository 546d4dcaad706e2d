/*
 * Document renderer that draws page content through a Skia renderer and also keeps a GDI rendering
 * context, which it uses here for selection bitmaps. The image cache size and glyph widths come
 * from the Skia renderer. Font invalidation, cache clearing and disposal act on both contexts.
 * RenderToBitmap maps a destination bitmap back to a page-space tile and passes it through
 * RenderPageContent to the Skia renderer. When printing, it switches optional content to the print
 * state around that call.
 */
namespace CYMENEX.Pdf.Drawing.Skia
{
    using CYMENEX.Drawing;
    using CYMENEX.Drawing.GDI.Internal;
    using CYMENEX.Pdf;
    using CYMENEX.Pdf.Drawing.Fonts;
    using CYMENEX.Pdf.Drawing.GDI;
    using CYMENEX.Pdf.Drawing.Printing;
    using CYMENEX.Pdf.Native;

    public class PdfSkiaDocumentRenderer : PdfDocumentRenderer
    {
        //-----------------------------------------------------------------------
        #region PdfDocumentRenderer Implementation

        public override bool IsGdiPlusOnly => false;

        public override long ImageCacheSize
        {
            get { return this.context.ImageCacheSize; }
            set { this.context.ImageCacheSize = value; }
        }

        public override IPdfRenderingFontInfoProvider GlyphWidthProvider => this.context.FontCache;
        #endregion

        //-----------------------------------------------------------------------
        #region PdfSkiaDocumentRenderer Members

        public PdfSkiaDocumentRenderer(long imageCacheSizeInBytes)
        {
            this.context = new PdfSkiaRenderer(imageCacheSizeInBytes);
            // The GDI context gets a fixed argument of 30 MiB (31,457,280 bytes), independent of
            // the size passed in for the Skia renderer.
            this.gdiContext = new PdfGDIRenderingContext(30L * 1024 * 1024);
        }
        #endregion

        //-----------------------------------------------------------------------
        #region PdfDocumentRenderer Members

        public override void Dispose()
        {
            // Base disposal runs first, then the Skia renderer and the GDI context are disposed.
            base.Dispose();

            this.context.Dispose();
            this.gdiContext.Dispose();
        }

        public override void InvalidateFont(PdfFont font)
        {
            this.context.InvalidateFont(font);
            this.gdiContext.FontStorage.RemoveRenderFont(font);
        }

        public override DXBitmap CreateSelectionBitmap(PdfDocumentState documentState, PdfImageSelection imageSelection, float imageResolution)
        {
            var pdfDocument = documentState.Document;
            // The page is taken from the first highlight's page index, so the selection must
            // contain at least one highlight.
            var page = pdfDocument.Pages[imageSelection.Highlights[0].PageIndex];
            return PdfImageSelectionBitmapCreator.GetGdiSelectionBitmap(this.gdiContext, page, imageSelection, documentState.RotationAngle, imageResolution);
        }

        public override void ClearCaches()
        {
            base.ClearCaches();

            this.gdiContext.FontStorage.Clear();
            this.gdiContext.ImageCache.Clear();

            this.context.ClearCache();
        }

        public override void RenderToBitmap(PdfPagePrintingInfo info, DXBitmap destinationBitmap)
        {
            var offset = info.Offset;

            var resolution = info.Scale;

            // The bitmap's pixel size divided by the scale, shifted by the offset. For example, an
            // 800x600 bitmap at scale 2 with offset (10, 20) gives the rectangle (10, 20)–(410,
            // 320).
            var destinationRectangle = new PdfRectangle(offset.X, offset.Y, offset.X + destinationBitmap.Width / resolution, offset.Y + destinationBitmap.Height / resolution);

            var page = info.Page;
            var cropBox = page.CropBox;

            // Combines the crop-box shift with the page's rotation matrix and inverts the product,
            // so destination coordinates map back to page space. The tile uses the bounding box of
            // the mapped rectangle.
            var transformationMatrix = PdfTransformationMatrix.Invert(PdfTransformationMatrix.Multiply(new PdfTransformationMatrix(1, 0, 0, 1, -cropBox.Left, -cropBox.Bottom),
                                                      PdfRenderingUtils.CreatePageTransformationMatrix(page, info.RotationAngle)));

            var pageTile = new PdfPageTile(resolution, transformationMatrix.TransformBoundingBox(destinationRectangle));

            var pageTileInfo = new PdfPageTileInfo(pageTile, destinationBitmap);

            var renderingInfo = new PdfPageRenderingInfo(info.PageState, resolution, info.RenderMode, 
                new PdfPageTileInfoList { pageTileInfo }, null) { RenderStickyNotes = info.RenderStickyNotes };

            // Print visibility applies only for the duration of the render; view visibility is set
            // again afterwards.
            if (info.RenderMode == PdfRenderMode.Print)
                info.PageState.DocumentState.OptionalContentVisibility.SetPrintState();

            this.RenderPageContent(renderingInfo, null);

            if (info.RenderMode == PdfRenderMode.Print)
                info.PageState.DocumentState.OptionalContentVisibility.SetViewState();
        }

        /// <summary>
        /// The controller is null when called from RenderToBitmap.
        /// </summary>
        protected override void RenderPageContent(PdfPageRenderingInfo rendereringInfo, IPdfViewerController controller)
        {
            this.context.Render(rendereringInfo, controller);
        }
        #endregion

        //-----------------------------------------------------------------------
        #region PdfDocumentRenderingContext Members

        protected override IPolygonBooleanOperationProvider CreatePolygonBooleanOperationProvider()
        {
            // Returns a shared singleton instead of creating a new provider.
            return SkiaPolygonBoolOperationProvider.Instance;
        }

        #endregion

        private readonly PdfGDIRenderingContext gdiContext;
        private readonly PdfSkiaRenderer context;
    }
}
