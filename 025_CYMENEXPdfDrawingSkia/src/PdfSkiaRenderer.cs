/*
 * Public entry point that renders one PDF page into a set of tile bitmaps with SkiaSharp. Render
 * draws the page content and then its annotation states onto a single off-screen surface that
 * covers the requested rectangle. It then puts an opaque white background behind them and copies a
 * region of that surface into each tile. The renderer owns an image cache and a font cache that
 * outlive single renders, and ClearCache, InvalidateFont and Dispose manage them.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Security;
using CYMENEX.Drawing.Internal;
using CYMENEX.Pdf.Native;
using SkiaSharp;

namespace CYMENEX.Pdf.Drawing.Skia
{
    /// <summary>
    /// Pdf page renderer based on SkiaSharp
    /// </summary>
    public class PdfSkiaRenderer : IDisposable
    {
        /// <summary>
        /// Set on the first Dispose so that the caches are disposed only once.
        /// </summary>
        private bool disposed;
        internal PdfSkiaImageCache ImageCache { get; }
        public PdfSkiaFontCache FontCache { get; }

        /// <summary>
        /// Gets or sets the capacity of the image cache in bytes. Cache is disabled (zero capacity) by default.
        /// </summary>
        /// <value>
        /// The size of the image cache.
        /// </value>
        public long ImageCacheSize
        {
            get { return this.ImageCache.Capacity; }
            set { this.ImageCache.Capacity = value; }
        }


        /// <summary>
        /// Initializes a new instance of the <see cref="PdfSkiaRenderer"/> class.
        /// </summary>
        public PdfSkiaRenderer(long imageCacheSizeInBytes)
        {
            // The capacity in bytes comes from the argument, and ImageCacheSize can change it
            // later.
            ImageCache = new PdfSkiaImageCache(imageCacheSizeInBytes);
            FontCache = new PdfSkiaFontCache();
        }

        /// <summary>
        /// Clear image and font caches.
        /// </summary>
        public void ClearCache()
        {
            this.FontCache.Clear();
            this.ImageCache.Clear();
        }

        /// <summary>
        ///Dispose this object and release all native resources.
        /// </summary>
        public void Dispose()
        {
            ClearCache();
            if (!this.disposed)
            {
                this.disposed = true;
                this.ImageCache.Dispose();
                this.FontCache.Dispose();
            }
        }

        /// <summary>
        /// Clear index for a given font.
        /// </summary>
        /// <param name="font">The font.</param>
        public void InvalidateFont(PdfFont font)
        {
            this.FontCache.RemoveRenderFont(font);
        }

        /// <summary>
        /// Renders the specified page.
        /// </summary>
        /// <param name="renderingInfo">The page rendering information.</param>
        /// <param name="controller">Controller responsible for rendering custom content created by client for some type of annotations</param>
        public void Render(PdfPageRenderingInfo renderingInfo, IPdfViewerController controller)
        {
            PdfPageTileInfoList tilesInfo = renderingInfo.Tiles;
            PdfRectangle requestedRectangle = tilesInfo.RequestedRectangle;
            PdfPage page = renderingInfo.Page;
            PdfTransformationMatrix deviceTransformationMatrix = renderingInfo.UserToDeviceMatrix;

            // The device size is the requested rectangle mapped to device space and rounded up, so
            // a 100.2 x 50 box gives a 101 x 50 surface. A zero dimension returns at once and
            // leaves the tiles untouched.
            PdfRectangle deviceBBox = deviceTransformationMatrix.TransformBoundingBox(requestedRectangle);
            Size size = new Size((int)Math.Ceiling(deviceBBox.Width), (int)Math.Ceiling(deviceBBox.Height));
            int width = size.Width;
            int height = size.Height;
            if (width == 0 || height == 0)
                return;

            // Any exception raised while drawing or copying is swallowed. The tiles may then be
            // left unwritten or partly written, and no error is reported.
            try
            {
                // Premultiplied BGRA surface; CopyToTiles later reads it back as unpremultiplied
                // BGRA.
                using (SKSurface surface = SKSurface.Create(new SKImageInfo(width, height, SKColorType.Bgra8888)
                {
                    AlphaType = SKAlphaType.Premul
                }))
                {
                    // Records the canvas save depth so that every save made by the interpreter and
                    // the annotation painter can be undone at once before the background fill.
                    int renderingStateCookie = surface.Canvas.Save();
                    // Starts fully transparent; the white background is added afterwards beneath
                    // the content.
                    surface.Canvas.Clear(new SKColor(255, 255, 255, 0));

                    PdfOptionalContentVisibility viewState = renderingInfo.PageState.DocumentState.OptionalContentVisibility;

                    // The context carries the page, the canvas, the device matrix, this renderer
                    // (for its caches) and the optional content visibility of the document state.
                    using (PdfSkiaInterpreter interpreter = new PdfSkiaInterpreter(new PdfSkiaRenderingContext(page, surface.Canvas, deviceTransformationMatrix, this, viewState)))
                    {
                        // Page content runs between a save and a restore of the graphics state, so
                        // annotations start from the state that was in effect before the page
                        // content.
                        interpreter.SaveGraphicsState();
                        interpreter.Execute();
                        interpreter.RestoreGraphicsState();

                        PdfRenderMode renderMode = renderingInfo.RenderMode;
                        // A highlight color is used only in ForView mode with a non-null
                        // controller; in every other case null is passed.
                        PdfRgbaColor highlightColor = (renderMode == PdfRenderMode.ForView && controller != null) ? renderingInfo.ActualHighlightColor : null;
                        // Annotations draw through the same interpreter, so they land on the same
                        // canvas on top of the page content.
                        PdfAnnotationStatePainter painter = new PdfAnnotationStatePainter(new PdfSkiaAnnotationPainter(renderMode, interpreter, viewState), renderMode, controller, highlightColor);
                        foreach (IPdfAnnotationState state in renderingInfo.AnnotationStates)
                        {
                            painter.DrawAnnotationState(state);
                        }
                    }

                    surface.Canvas.RestoreToCount(renderingStateCookie);

                    // DstOver paints white only beneath existing pixels. Transparent areas become
                    // white, and partly transparent content is composited over white, which leaves
                    // the page fully opaque.
                    using (SKPaint paint = new SKPaint
                        {
                            BlendMode = SKBlendMode.DstOver,
                            Style = SKPaintStyle.Fill,
                            Color = new SKColor(255, 255, 255, 255)
                        })
                    {
                        surface.Canvas.DrawRect(new SKRect(0, 0, width, height), paint);
                    }

                    // Tiles are filled last, from the finished surface that already has its
                    // background.
                    CopyToTiles(surface, tilesInfo, deviceTransformationMatrix, size);
                }
            }
            catch
            {
                //ignore any error for rendering
            }
        }

        /// <summary>
        /// For each tile, copies a tile-sized block of the surface into the tile's bitmap. The
        /// source x and y are the Left and Bottom of the tile's user-space box mapped to device
        /// space and rounded to whole pixels. Pixels go straight into the locked bitmap memory
        /// using its row stride. The read result is checked only by Debug.Assert.
        /// </summary>
        [SecuritySafeCritical]
        private static void CopyToTiles(SKSurface surface, PdfPageTileInfoList tiles, PdfTransformationMatrix userToDeviceMatrix, Size viewportSize) 
        {
            foreach (PdfPageTileInfo tileInfo in tiles)
            {
                Size tileSize = tileInfo.Bitmap.Size;

                PdfRectangle viewRectangle = userToDeviceMatrix.TransformBoundingBox(tileInfo.Tile.UserSpaceBBox);
                int ileft = (int)Math.Round(viewRectangle.Left);
                int ibottom = (int)Math.Round(viewRectangle.Bottom);

                using (var bd = tileInfo.Bitmap.GetBitmapData(DXImageLockMode.WriteOnly))
                {
                    bool result = surface.ReadPixels(new SKImageInfo(tileSize.Width, tileSize.Height, SKColorType.Bgra8888, SKAlphaType.Unpremul), bd.DataPointer, bd.RowBytes, ileft, ibottom);
                    Debug.Assert(result);
                }
            }
        }
    }
}
