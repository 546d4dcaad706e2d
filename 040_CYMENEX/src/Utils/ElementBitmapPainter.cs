using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using System.Security;

using CYMENEX.Utils.Drawing;
using CYMENEX.Utils.Drawing.Helpers;
using CYMENEX.Utils.DPI;

#pragma warning disable IDE1006 // Naming Styles

namespace CYMENEX.Utils
{
    public static class ElementBitmapPainter
    {
        [DllImport("gdi32.dll")]
        public static extern int SetBkMode(IntPtr hdc, int mode);

        public static Bitmap Draw(Action<GraphicsCache> paint, Size size, Point offset)
        {
            return Draw(paint, size, offset, null, Color.Empty, false);
        }

        public static Bitmap Draw(Action<GraphicsCache> paint, Size size, Point offset, Bitmap backgroundImage)
        {
            return Draw(paint, size, offset, backgroundImage, Color.Empty, false);
        }

        /// <summary>
        /// Renders the paint instructions into a memory device context and copies the result into a Bitmap.
        /// Unless memory is clipped, the drawing is translated by the negative offset so that the offset point ends up at (0, 0).
        /// </summary>
        /// <param name="paint">This is where you pass in the Graphics paint instructions that looks similar to onPaint.</param>
        /// <param name="size">Height is '-Height' due to an issue with coordinates in Memory Device Context.</param>
        /// <param name="offset">This is the top left point in which the forms coordinates are moved to allow for a clear area and is then translated 
        /// to (0, 0)</param>
        /// <param name="shouldClipMemory">Clip memory in the case of when the application exits client rectangle</param>
        /// <returns>Returns the Bitmap of the scanned element.</returns>
        public static Bitmap Draw(Action<GraphicsCache> paint, Size size, Point offset, Bitmap backgroundImage, Color backColor, bool shouldClipMemory, ScaleHelper scaleDPI = default)
        {
            // When clipping, the offset is kept as the source origin of the copy instead of
            // translating the drawing, so the memory surface must extend by the offset.
            Point clipOffset = shouldClipMemory ? new Point(offset.X, offset.Y) : Point.Empty;
            // Returns null for a zero dimension or when the offset leaves no visible area, e.g.
            // width 100 with a clip offset X of -100.
            if (size.Height == 0 || size.Width == 0 || size.Width + clipOffset.X <= 0 || size.Height + clipOffset.Y <= 0)
            {
                return null;
            }

            var b = new Bitmap(size.Width, size.Height);
            IntPtr dib;
            // The memory surface covers the offset plus the output size, e.g. size 200x50 with
            // clip offset (10, 5) gives 210x55.
            Size clipSize = new Size(size.Width + clipOffset.X, size.Height + clipOffset.Y);
            IntPtr memHdc = CreateMemoryHdc(IntPtr.Zero, clipSize.Width, clipSize.Height, out dib);
            try
            {
                using (var g = Graphics.FromHdc(memHdc))
                {
                    if (backColor != Color.Empty)
                    {
                        g.Clear(backColor);
                    }
                    if (backgroundImage != null)
                    {
                        // The background is placed where the copy starts, so it lands at (0, 0) in
                        // the result.
                        g.DrawImage(backgroundImage, new Rectangle(clipOffset.X, clipOffset.Y, size.Width, size.Height));
                    }
                    // Without clipping, the drawing is shifted instead, so the offset point
                    // becomes the origin of the memory surface.
                    if (!shouldClipMemory)
                    {
                        g.TranslateTransform(-offset.X, -offset.Y);
                    }
                    using (GraphicsCache cache = new GraphicsCache(g, scaleDPI))
                    {
                        paint(cache);
                    }
                }
                using (var bmpGraphics = Graphics.FromImage(b))
                {
                    var hdcTo = bmpGraphics.GetHdc();
                    // The copy reads from the clip offset, which is (0, 0) unless clipping is on.
                    NativeMethods.BitBlt(hdcTo, 0, 0, b.Width, b.Height, memHdc, clipOffset.X, clipOffset.Y, TernaryRasterOperations.SRCCOPY);
                    // The handle must be released before the Graphics is disposed or the bitmap is
                    // used again.
                    bmpGraphics.ReleaseHdc(hdcTo);
                }
            }
            finally
            {
                // The section is deleted before the context that still has it selected.
                NativeMethods.DeleteObject(dib);
                NativeMethods.DeleteDC(memHdc);
            }
            return b;
        }

        public static Bitmap GraphicsToBitmap(Graphics g, Size size, Point offset)
        {
            // Copies a size-sized area starting at offset on the source surface into a new bitmap.
            Bitmap b = new Bitmap(size.Width, size.Height);

            using (var bitmapGraphics = Graphics.FromImage(b))
            {
                IntPtr source = g.GetHdc();
                IntPtr destination = bitmapGraphics.GetHdc();

                NativeMethods.BitBlt(destination, 0, 0, b.Width, b.Height, source, offset.X, offset.Y, TernaryRasterOperations.SRCCOPY);

                g.ReleaseHdc(source);
                bitmapGraphics.ReleaseHdc(destination);
            }
            return b;
        }

        [SecuritySafeCritical]
        private static IntPtr CreateMemoryHdc(IntPtr hdc, int width, int height, out IntPtr dib)
        {
            IntPtr memHdc = NativeMethods.CreateCompatibleDC(hdc);
            // Mode 1 makes text backgrounds transparent on the memory surface.
            SetBkMode(memHdc, 1);
            var bi = new NativeMethods.BITMAPINFO_SMALL();
            bi.biSize = Marshal.SizeOf(bi);
            bi.biWidth = width;
            // A negative height gives a top-down section, so row 0 is the top row as in GDI+
            // coordinates.
            bi.biHeight = -height;
            bi.biPlanes = 1;
            bi.biBitCount = 32;
            bi.biCompression = 0; /* BI_RGB */

            // Dependency:    GDI32.dll
            dib = NativeMethods.CreateDIBSection(hdc, ref bi, 0, 0, IntPtr.Zero, 0);

            // Dependency:    GDI32.dll
            NativeMethods.SelectObject(memHdc, dib);

            return memHdc;
        }
    }
}
