/*
 * Caches decoded PDF images as Skia bitmaps on top of the generic PdfImageCache. CreateValue
 * decodes an image at the requested size. It returns null when the estimated size exceeds 150 MB,
 * and it clears the cache when memory runs out. GetCroppedImage decodes only a sub-rectangle and
 * leaves the result uncached. Both paths go through CreateBitmap, which picks a Skia colour type
 * and adapts the scanlines: masks are inverted into Alpha8, and BGR is widened to BGRA. A change
 * in the interpolation flag also replaces a cached entry.
 */
namespace CYMENEX.Pdf.Drawing.Skia
{
    using System;
    using System.Drawing;
    using System.Drawing.Imaging;
    using CYMENEX.DirectX.Common;
    using CYMENEX.Pdf;
    using CYMENEX.Pdf.Native;
    using SkiaSharp;

    internal partial class PdfSkiaImageCache : PdfImageCache<SKBitmap>
    {
        //-----------------------------------------------------------------------
        #region PdfSkiaImageCache Members

        // Max image size of 150MB
        private const int MaxImageSize = 1024 * 1024 * 150;

        public PdfSkiaImageCache(long capacity)
            : base(capacity)
        {
        }

        /// <summary>
        /// Besides the base rule, an entry is replaced when its interpolation flag differs from the
        /// requested one.
        /// </summary>
        protected override bool ShouldReplaceImage(PdfImageParameters imageParameters, PdfImageParameters oldParameters)
        {
            return base.ShouldReplaceImage(imageParameters, oldParameters) ||
                   imageParameters.ShouldInterpolate != oldParameters.ShouldInterpolate;
        }
        
        /// <summary>
        /// imageRectangle is in unit image space. x and y are floored, and the ceiled width and
        /// height are passed as the Rectangle's size. For example, at 200x100 with left 0.25,
        /// bottom 0.5, width 0.5 and height 0.3, this gives x=50, y=50, width 100, height 30.
        /// </summary>
        public SKBitmap GetCroppedImage(PdfImage image, PdfImageParameters parameters, PdfRectangle imageRectangle)
        {
            var size = image.GetActualSize(parameters);
            var actualData = image.GetActualData(size, true);
            
            var right = (int) Math.Ceiling(imageRectangle.Width*size.Width);
            var bottom = (int) Math.Ceiling(imageRectangle.Height*size.Height);

            var x = (int) Math.Floor(imageRectangle.Left*size.Width);
            var y = (int) Math.Floor(imageRectangle.Bottom*size.Height);

            return this.CreateBitmap(actualData, image.IsMask, new Rectangle(x, y, right, bottom));
        }
        #endregion

        #region PdfImageCache Implementation

        protected override ImageCacheItem CreateValue(PdfImage image, PdfImageParameters imageParameters)
        {
            // Estimates memory before decoding: one byte per pixel for masks, four for colour. A
            // 4000x3000 colour image needs 48,000,000 bytes, which passes; a 7000x6000 image needs
            // 168,000,000, which exceeds 157,286,400 and returns null.
            var originalMemory = image.IsMask ?
                (long)imageParameters.Width * imageParameters.Height :
                (long)imageParameters.Width * 4 * imageParameters.Height;

            if (originalMemory > MaxImageSize)
                return null;

            var imageData = image.GetActualData(imageParameters, true);

            // The recorded cost comes from the decoded data, which may differ from the requested
            // size.
            var memory = image.IsMask ? imageData.Stride * imageData.Height : imageData.Width * 4 * imageData.Height;

            // Only the bitmap rectangle uses the decoded dimensions; the cache item keeps the
            // requested parameters.
            var actualSize = new PdfImageParameters(imageData.Width, imageData.Height, imageParameters.ShouldInterpolate);

            try
            {
                var bitmap = this.CreateBitmap(imageData, image.IsMask, new Rectangle(0, 0, actualSize.Width, actualSize.Height));
                return new ImageCacheItem(bitmap, image, imageParameters, memory);
            }
            catch (OutOfMemoryException)
            {
                // On running out of memory the whole cache is emptied and null is returned, the
                // same result as for oversized images.
                this.Clear();
                return null;
            }
        }
        #endregion

        //-----------------------------------------------------------------------
        #region PdfSkiaImageCache.BGRToBGRAScanlineSource Class

        private class BGRToBGRAScanlineSource : IPdfImageScanlineSource, IDisposable
        {
            /// <summary>
            /// The buffer holds one source scanline: ComponentsCount bytes per pixel.
            /// </summary>
            public BGRToBGRAScanlineSource(int width, IPdfImageScanlineSource source)
            {
                this.source = source;
                this.width = width;
                this.buffer = new byte[source.ComponentsCount * width];
            }

            #region IPdfImageScanlineSource Members

            public int ComponentsCount => this.source.ComponentsCount;

            public bool HasAlpha => this.source.HasAlpha;

            /// <summary>
            /// Copies three bytes per pixel and appends an opaque alpha of 255, so the scanline
            /// must hold 4 * width bytes; for example, 10, 20, 30 becomes 10, 20, 30, 255.
            /// </summary>
            public void FillNextScanline(byte[] scanline)
            {
                this.source.FillNextScanline(this.buffer);
                for (int i = 0, bufIndex = 0, scanlineIndex = 0; i < width; i++)
                {
                    scanline[scanlineIndex++] = this.buffer[bufIndex];
                    scanline[scanlineIndex++] = this.buffer[bufIndex + 1];
                    scanline[scanlineIndex++] = this.buffer[bufIndex + 2];
                    scanline[scanlineIndex++] = 255;
                    bufIndex += 3;
                }
            }

            public void Dispose()
            {
                this.source.Dispose();
            }
            #endregion

            private readonly IPdfImageScanlineSource source;
            private byte[] buffer;
            private int width;
        }
        #endregion

        /// <summary>
        /// Gray maps to Gray8; all other formats map to Bgra8888, since BGR data is widened to four
        /// bytes.
        /// </summary>
        private static SKColorType ToSKColorType(PdfPixelFormat pixelFormat)
        {
            switch (pixelFormat)
            {
            case PdfPixelFormat.Gray:
                return SKColorType.Gray8;
            case PdfPixelFormat.BGR:
                return SKColorType.Bgra8888;
            case PdfPixelFormat.BGRA:
                return SKColorType.Bgra8888;
            }

            return SKColorType.Bgra8888;
        }

        /// <summary>
        /// Only BGR sources are wrapped to emit four bytes per pixel; other formats pass through
        /// unchanged.
        /// </summary>
        private static IPdfImageScanlineSource ApplyPixelFormat(PdfPixelFormat pixelFormat, IPdfImageScanlineSource source, int sourceWidth)
        {
            switch (pixelFormat)
            {
            case PdfPixelFormat.BGR:
                return new BGRToBGRAScanlineSource(sourceWidth, source);
            default:
                return source;
            }
        }

        /// <summary>
        /// Masks are read through an inverting source and stored as Alpha8, and that source is
        /// disposed once the bitmap is built. Other images use the colour type of their pixel
        /// format.
        /// </summary>
        private SKBitmap CreateBitmap(PdfImageData imageData, bool isMask, Rectangle imageBBox)
        {
            if (isMask)
            {
                using (var invertedSource = new PdfInvertedImageScanlineSource(imageData.Data))
                    return this.CreateBitmap(imageData, invertedSource, SKColorType.Alpha8, imageBBox);
            }

            return this.CreateBitmap(imageData, imageData.Data, ToSKColorType(imageData.PixelFormat), imageBBox);
        }
    }
}
