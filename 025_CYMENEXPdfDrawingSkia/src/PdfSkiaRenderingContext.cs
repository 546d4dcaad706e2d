/*
 * Bundles what a Skia rendering pass needs: the page, the target canvas, the user-to-device
 * matrix, the owning renderer, a Type 3 glyph bitmap cache and the optional content visibility.
 * The public constructor starts a fresh glyph cache, so each top-level context gets its own.
 * CreateChildContext targets another canvas. It keeps the page, renderer, glyph cache and
 * visibility but sets the device matrix to identity, so glyph bitmaps cached during nested drawing
 * are shared with the parent.
 */
using SkiaSharp;

namespace CYMENEX.Pdf.Drawing.Skia
{
    internal class PdfSkiaRenderingContext
    {
        public PdfPage Page { get; }
        public SKCanvas Canvas { get; }
        public PdfTransformationMatrix DeviceTransformationMatrix { get; }
        public PdfSkiaRenderer Renderer { get; }
        public PdfType3FontGlyphsCache<PdfSkiaType3FontCacheKey, SKBitmap> Type3Cache { get; }
        public PdfOptionalContentVisibility ViewState { get; }

        /// <summary>
        /// Lets child contexts reuse an existing glyph cache instead of creating a new one.
        /// </summary>
        private PdfSkiaRenderingContext(
            PdfPage page, 
            SKCanvas canvas,
            PdfTransformationMatrix deviceTransformationMatrix,
            PdfSkiaRenderer renderer,
            PdfType3FontGlyphsCache<PdfSkiaType3FontCacheKey, SKBitmap> type3Cache,
            PdfOptionalContentVisibility viewState)
        {
            this.Page = page;
            this.Canvas = canvas;
            this.DeviceTransformationMatrix = deviceTransformationMatrix;
            this.Renderer = renderer;
            this.Type3Cache = type3Cache;
            this.ViewState = viewState;
        }

        public PdfSkiaRenderingContext(
            PdfPage page,
            SKCanvas canvas,
            PdfTransformationMatrix deviceTransformationMatrix,
            PdfSkiaRenderer renderer,
            PdfOptionalContentVisibility viewState) 
            : this (page, canvas, deviceTransformationMatrix, renderer, new PdfType3FontGlyphsCache<PdfSkiaType3FontCacheKey, SKBitmap>(), viewState)
        {
        }

        public PdfSkiaRenderingContext CreateChildContext(SKCanvas canvas)
        {
            return new PdfSkiaRenderingContext(
                this.Page, 
                canvas, 
                PdfTransformationMatrix.Identity, 
                this.Renderer,
                this.Type3Cache, 
                this.ViewState);
        }
    }
}
