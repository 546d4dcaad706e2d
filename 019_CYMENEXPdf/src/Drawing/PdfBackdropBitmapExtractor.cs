/*
 * Copies a width-by-height block of pixels at (x, y) from whatever a Graphics draws onto into a
 * new Bitmap, which the caller then owns. It first tries a fast path: the Graphics' non-public
 * "backingImage" field is looked up once through reflection, and if it holds a Bitmap the region
 * is drawn straight from it. Otherwise it falls back to GDI, taking device contexts for both
 * surfaces and copying with BitBlt.
 */
using CYMENEX.Pdf.Interop;
using CYMENEX.Utils.Helpers;
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Reflection;

namespace CYMENEX.Pdf.Drawing
{
    public static class PdfBackdropBitmapExtractor
	{
        private const string backingImageFieldName = "backingImage";

        /// <summary>
        /// Resolved once when the type is first used and shared by every call; when this is null,
        /// each call goes straight to the device-context path.
        /// </summary>
        private static readonly FieldInfo backingImageFieldInfo = NativeField.Try(typeof(Graphics), backingImageFieldName);

        [System.Security.SecuritySafeCritical]
        public static Bitmap GetBackdropBitmap(Graphics graphics, int x, int y, int width, int height)
		{
            Bitmap resultBitmap = new Bitmap(width, height);
			using (var resultGDIGraphics = Graphics.FromImage(resultBitmap))
			{
                // Copy the pixels directly from the bitmap behind the graphics, if there is one
                if (backingImageFieldInfo != null)
				{
					var backingBitmap = backingImageFieldInfo.GetValue(graphics) as Bitmap;
					if (backingBitmap != null)
					{
                        // The source rectangle (x, y, width, height) maps to the whole result at
                        // (0, 0), so pixels are copied one-to-one with no scaling.
                        resultGDIGraphics.DrawImage(backingBitmap, new Rectangle(0, 0, width, height), x, y, width, height, GraphicsUnit.Pixel);
                        return resultBitmap;
                    }
				}

                // Each device context is released in its own finally block, so a failing BitBlt
                // cannot leave either Graphics locked. While a context is held, GDI+ rejects other
                // drawing calls on that Graphics.
                IntPtr graphicsHdc = graphics.GetHdc();
                try
                {
                    IntPtr resultHdc = resultGDIGraphics.GetHdc();
                    try
                    {
                        Gdi32Interop.BitBlt(resultHdc, 0, 0, width, height, graphicsHdc, x, y, RasterOperationCode.SRCCOPY);
                    }
                    finally
                    {
                        resultGDIGraphics.ReleaseHdc(resultHdc);
                    }
                }
                finally
                {
                    graphics.ReleaseHdc(graphicsHdc);
                }
            }

            return resultBitmap;
        }
    }
}
