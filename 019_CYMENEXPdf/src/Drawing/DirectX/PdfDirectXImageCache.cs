/*
 * Caches PDF images as Direct2D bitmaps, built by wrapping decoded pixel data in a WIC bitmap
 * source and handing it to the device context. CreateValue fills the cache with whole images that
 * fit the device's edge limit and a byte budget. GetCroppedImage builds uncached bitmaps for a
 * sub-rectangle of an image, splitting them into tiles when they are too large. Both paths share
 * the WIC factory and device context taken from the rendering context at construction. Color
 * images go through a WIC format converter, while masks are read through an inverted scanline
 * source as 8bpp alpha.
 */
namespace CYMENEX.Pdf.Drawing.DirectX
{
    using System.Drawing;
    using CYMENEX.DirectX.Common.WIC;
    using CYMENEX.DirectX.NativeInterop.CCW;
    using CYMENEX.DirectX.NativeInterop.Direct2D;
    using CYMENEX.DirectX.NativeInterop.WIC;
    using CYMENEX.DirectX.NativeInterop.WIC.CCW;
    using CYMENEX.Pdf.Drawing.DirectX.Extensions;
    using CYMENEX.Pdf.Native;

    public class PdfDirectXImageCache : PdfImageCache<D2D1Bitmap>
    {
        /// <summary>
        /// Byte budget for one cached image, checked against 4 bytes per pixel for color and 1 for
        /// masks; an 8000x5000 color image needs 160,000,000 bytes and exceeds the 157,286,400
        /// limit.
        /// </summary>
        private const int maxImageSize = 1024*1024*150; //150 MB
        private readonly WICImagingFactory wicFactory;
        private readonly D2D1DeviceContext d2d1Context;
        private readonly int maxImageEdgeSize;

        public PdfDirectXImageCache(PdfDirectXRenderingContext context, long capacity) : base(capacity)
        {
            this.wicFactory = context.WicFactory;
            this.d2d1Context = context.D2D1Context;
            // The device's largest bitmap edge, used as the tile width and as the default tile
            // height.
            this.maxImageEdgeSize = this.d2d1Context.GetMaximumBitmapSize();
        }      

        protected override bool ShouldReplaceImage(PdfImageParameters imageParameters, PdfImageParameters oldParameters)
        {
            // On top of the base class's checks, a cached bitmap is also rebuilt when only the
            // interpolation flag differs.
            return base.ShouldReplaceImage(imageParameters, oldParameters) || (imageParameters.ShouldInterpolate != oldParameters.ShouldInterpolate);
        }

        public D2D1BitmapTileList GetCroppedImage(PdfImage image, PdfImageParameters parameters, PdfRectangle imageRectangle)
        {
            var docSize = image.GetActualSize(parameters);
            var actualData = image.GetActualData(docSize, false);
            // imageRectangle is in fractions of the image size; Left 0.25 and Width 0.5 on a 1000
            // px wide image give x = 250 and w = 500. Ceiling and floor round outward, and Min and
            // Max clamp the values to the image bounds.
            int w = System.Math.Min((int)System.Math.Ceiling(imageRectangle.Width * docSize.Width), docSize.Width);
            int h = System.Math.Min((int)System.Math.Ceiling(imageRectangle.Height * docSize.Height), docSize.Height);
            int x = System.Math.Max((int)System.Math.Floor(imageRectangle.Left * docSize.Width), 0);            
            int y = System.Math.Max((int)System.Math.Floor(imageRectangle.Bottom * docSize.Height), 0);
            var offset = new Point(x, y);
            int maxHeight = this.maxImageEdgeSize;
            // In a 32-bit process, tile height is capped so that w times maxHeight stays within 8M
            // pixels; w = 4096 gives maxHeight = 2048.
            if (System.IntPtr.Size == 4)
            {
                maxHeight = System.Math.Min(1024 * 1024 * 8 / w, maxImageEdgeSize);
            }
            // Single bitmap: the offset makes the source read from (x, y) inside the full data
            // rather than from its origin.
            if (w < maxImageEdgeSize && h < maxHeight)
            {
                return new D2D1BitmapTileList
                {
                    new D2D1BitmapTileInfo(this.CreateBitmap(actualData, new PdfImageParameters(w, h, docSize.ShouldInterpolate), offset, image.IsMask, false), imageRectangle)
                };
            }           
            else
            {
                // Tiled path: the first data copy goes unused and is released. Each tile column
                // then fetches its own copy, builds its tiles with sharedImageData set, and
                // disposes the copy when the column is done.
                actualData.Data.Dispose();
                var tileList = new D2D1BitmapTileList();
                // w = 10000 with a 4096 edge gives 3 columns, 4096, 4096 and 1808 px wide, because
                // endX is clamped to x + w.
                int xTiles = (int)System.Math.Ceiling((float)w / maxImageEdgeSize);
                int yTiles = (int)System.Math.Ceiling((float)h / maxHeight);
                int startX = x;
                for (int xTile = 0; xTile < xTiles; xTile++)
                {
                    int endX = System.Math.Min(startX + maxImageEdgeSize, x + w);
                    var fullImageData = image.GetActualData(docSize, false);
                    using (fullImageData.Data)
                    {
                        int startY = y;
                        for (int yTile = 0; yTile < yTiles; yTile++)
                        {
                            int endY = System.Math.Min(startY + maxHeight, h + y);
                            int tileH = endY - startY;
                            int tileW = endX - startX;

                            var tileBitmap = this.CreateBitmap(fullImageData, new PdfImageParameters(tileW, tileH, docSize.ShouldInterpolate), new Point(startX, startY), image.IsMask, true);
                            // Tile bounds are converted back to fractions of the document size, on
                            // the same axes as imageRectangle, so each tile is placed where its
                            // pixels belong.
                            var tileRectangle = new PdfRectangle((double)startX / docSize.Width, (double)startY / docSize.Height, (double)endX / docSize.Width, (double)endY / docSize.Height);
                            tileList.Add(new D2D1BitmapTileInfo(tileBitmap, tileRectangle));

                            // Each tile starts where the previous one ended, so tiles neither
                            // overlap nor leave gaps.
                            startY = endY;
                        }
                    }
                    startX = endX;
                }              
                return tileList;
            }
        }

        protected override ImageCacheItem CreateValue(PdfImage image, PdfImageParameters imageParameters)
        {
            // Returning null leaves the image uncached.
            if (imageParameters.Width > maxImageEdgeSize || imageParameters.Height > maxImageEdgeSize)
            {
                return null;
            }
            int maxSize = image.IsMask ? (imageParameters.Width * imageParameters.Height) : (imageParameters.Width * 4 * imageParameters.Height);
            if (maxSize > maxImageSize)
            {
                return null;
            }
            var actualData = image.GetActualData(imageParameters, false);
            // The recorded cache size comes from the data actually returned. Masks are counted
            // with their stride, so row padding is included, and color images at 4 bytes per
            // pixel.
            long imageSize = image.IsMask ? (actualData.Stride * actualData.Height) : (actualData.Width * 4 * actualData.Height);
            var docSize = new PdfImageParameters(actualData.Width, actualData.Height, imageParameters.ShouldInterpolate);            
            try
            {
                var bitmap = CreateBitmap(actualData, docSize, Point.Empty, image.IsMask, false);
                return new ImageCacheItem(bitmap, image, imageParameters, imageSize);
            }
            catch (System.OutOfMemoryException)
            {
                //try to free up memory in the cache and try again later
                this.Clear();
                return null;
            }
        }

        /// <summary>
        /// Masks and color images need different sources, so the isMask flag chooses which builder
        /// runs.
        /// </summary>
        private D2D1Bitmap CreateBitmap(PdfImageData imageData, PdfImageParameters imageParemeters, Point offset, bool isMask, bool sharedImageData)
        {
            if (isMask)
            {
                return CreateMaskImage(imageData, imageParemeters, offset, sharedImageData);
            }
            return CreateBitmap(imageData, imageParemeters, offset, sharedImageData);
        }

        /// <summary>
        /// 8bpp indexed and 24bpp RGB data become 32bpp BGR without alpha. Every other format,
        /// including any not listed, becomes premultiplied 32bpp RGBA.
        /// </summary>
        private static System.Guid GetTargetPixelFormat(PdfPixelFormat format)
        {
            switch (format)
            {                
                case PdfPixelFormat.Format8bppIndexed:
                case PdfPixelFormat.Format24bppRgb:
                    return WICPixelFormats.PixelFormat32bppBGR;

                case PdfPixelFormat.Format1bppIndexed:
                case PdfPixelFormat.Format32bppArgb:
                case PdfPixelFormat.Format32bppCmyk:
                case PdfPixelFormat.Format64bppArgb:
                case PdfPixelFormat.Format64bppPArgb:
                default:
                    return WICPixelFormats.PixelFormat32bppPRGBA;
            }
        }

        private D2D1Bitmap CreateBitmap(PdfImageData imageData, PdfImageParameters imageParemeters, Point offset, bool sharedImageData)
        {
            // The source exposes a Width x Height window starting at the offset, using
            // imageData.Width as the full row width of the data.
            using (var imageSource = PdfWICBitmapSource.Create(imageData.Data, imageData.PixelFormat.ToWICPixelFormat(), imageParemeters.Width, imageParemeters.Height, imageData.Width, offset.X, offset.Y, sharedImageData))
            {                
                using (var converter = this.wicFactory.CreateFormatConverter())
                {
                    converter.Initialize(imageSource.Value, GetTargetPixelFormat(imageData.PixelFormat));
                    return this.d2d1Context.CreateBitmapFromWicBitmap(converter);
                }
            }
        }        

        private D2D1Bitmap CreateMaskImage(PdfImageData imageData, PdfImageParameters imageParemeters, Point offset, bool sharedImageData)
        {            
            // Masks skip format conversion: the data is inverted scanline by scanline and handed
            // to Direct2D directly as 8bpp alpha.
            using (var invertedSource = new PdfInvertedImageScanlineSource(imageData.Data))
            using (var imageSource = PdfWICBitmapSource.Create(invertedSource, WICPixelFormats.PixelFormat8bppAlpha, imageParemeters.Width, imageParemeters.Height, imageData.Width, offset.X, offset.Y, sharedImageData))            
            {
                return this.d2d1Context.CreateBitmapFromWicBitmap(imageSource.Value);    
            }
        }
    }    
}
