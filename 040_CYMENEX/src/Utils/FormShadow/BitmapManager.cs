/*
 * Builds and caches one composite form-shadow bitmap from four side images (left, top, right,
 * bottom) that a SkinShadowWindowPainter draws. GetCompositeBitmap reuses the cached bitmap while
 * its size and active state match the request. Otherwise it renders each side into a temporary
 * bitmap, copies the sides into a new composite, and swaps that in as the cache, releasing the old
 * one. DrawCompositeOnResize paints the same layout straight onto a supplied GraphicsCache and
 * leaves the cache alone. SkinCounters is updated as bitmaps are created and released.
 */
using System;
using System.Drawing;
using CYMENEX.Skins.Info;
using CYMENEX.Utils.DPI;
using CYMENEX.Utils.Drawing;

namespace CYMENEX.Utils.FormShadow
{
    /// <summary>
    /// The manager owns the bitmap it returns. Callers must not dispose it, and it is released when
    /// it is replaced or when the manager is disposed.
    /// </summary>
    public class BitmapManager : IDisposable
    {
        private Bitmap cachedBitmapCore;
        /// <summary>
        /// Records the IsActive value the cached bitmap was drawn for. Its initial false is
        /// harmless because the cache starts null, so no cache hit is possible.
        /// </summary>
        private bool activeCore;

        /// <summary>
        /// One brush per thread, created lazily, because GDI+ objects are not safe to share across
        /// threads.
        /// </summary>
        [ThreadStatic]
        private static Brush transparentBrushCore;


        public void Dispose()
        {
            ReleaseCachedBitmap();
        }

        private void ReleaseCachedBitmap()
        {
            // The dispose counter moves only when there is a bitmap to release, so repeated calls
            // do nothing.
            if (cachedBitmapCore != null)
            {
                SkinCounters.DisposeBitmapCounter++;
                DisposeHelper.Dispose(ref cachedBitmapCore);
            }
        }

        internal Bitmap CachedBitmap
        {
            get
            {
                return cachedBitmapCore;
            }
            set
            {
                // Assigning the current bitmap again must not release it, or the cache would end
                // up holding a released bitmap.
                if (cachedBitmapCore == value)
                {
                    return;
                }
                ReleaseCachedBitmap();
                cachedBitmapCore = value;
            }
        }

        public Size CachedBmpSize
        {
            get
            {
                // Size.Empty when nothing is cached.
                return cachedBitmapCore == null ? Size.Empty : cachedBitmapCore.Size;
            }
        }

        public void ReleaseCompositeBitmaps()
        {
            ReleaseCachedBitmap();
        }

        /// <summary>
        /// Paints the four sides at the same offsets GetCompositeBitmap uses, but directly onto
        /// cache.Graphics. No bitmap is allocated and the cached bitmap is left as it is.
        /// </summary>
        public void DrawCompositeOnResize(CompositeBitmapAttributes compositeAttr, GraphicsCache cache)
        {
            Size compositeBmpSize = compositeAttr.CompositeBmpSize;
            if (compositeBmpSize.Width == 0 || compositeBmpSize.Height == 0)
            {
                return;
            }

            int num = compositeAttr.TopBorderSize.Height + compositeAttr.BottomBorderSize.Height;
            int num2 = compositeAttr.LeftBorderSize.Width + compositeAttr.RightBorderSize.Width;
            // A surface narrower than the left plus right widths, or shorter than the top plus
            // bottom heights, can't hold the sides. For example, sides of 10 and 10 with a width
            // of 15 draw nothing.
            if (compositeBmpSize.Width < num2 || compositeBmpSize.Height < num)
            {
                return;
            }

            DrawTransparentBrush(compositeAttr, compositeBmpSize, cache.Graphics);
            // Left goes at (Padding, Padding), and top and bottom start after the left width.
            // Right starts after the left plus top widths, so left 10 and top 200 put it at x =
            // 210. Bottom sits its own height above the bottom edge.
            DrawBorderBitmap(new Point(compositeAttr.Padding, compositeAttr.Padding), compositeAttr.GetLeftBorderSize(), ShadowWindowTypes.Left, compositeAttr.SkinPainter, compositeAttr.IsActive, cache);
            DrawBorderBitmap(new Point(compositeAttr.LeftBorderSize.Width, compositeAttr.Padding), compositeAttr.GetTopBorderSize(), ShadowWindowTypes.Top, compositeAttr.SkinPainter, compositeAttr.IsActive, cache);
            DrawBorderBitmap(new Point(compositeAttr.LeftBorderSize.Width + compositeAttr.TopBorderSize.Width, compositeAttr.Padding), compositeAttr.GetRightBorderSize(), ShadowWindowTypes.Right, compositeAttr.SkinPainter, compositeAttr.IsActive, cache);
            DrawBorderBitmap(new Point(compositeAttr.LeftBorderSize.Width, compositeBmpSize.Height - compositeAttr.BottomBorderSize.Height), compositeAttr.GetBottomBorderSize(), ShadowWindowTypes.Bottom, compositeAttr.SkinPainter, compositeAttr.IsActive, cache);
        }

        /// <summary>
        /// Returns null for a zero-sized request, for a size too small for the borders, or if
        /// drawing throws. The last two cases also clear the cache.
        /// </summary>
        public Bitmap GetCompositeBitmap(CompositeBitmapAttributes compositeAttr, ScaleHelper scaleDpi = null)
        {
            Size compositeBmpSize = compositeAttr.CompositeBmpSize;
            if (compositeBmpSize.Width == 0 || compositeBmpSize.Height == 0)
            {
                return null;
            }

            // A cache hit needs the same active state, an existing bitmap and exactly the
            // requested size.
            if (CanUseCachedBitmap(compositeAttr))
            {
                return CachedBitmap;
            }
            int num = compositeAttr.TopBorderSize.Height + compositeAttr.BottomBorderSize.Height;
            int num2 = compositeAttr.LeftBorderSize.Width + compositeAttr.RightBorderSize.Width;
            if (compositeBmpSize.Width < num2 || compositeBmpSize.Height < num)
            {
                CachedBitmap = null;
                return null;
            }
            Bitmap bitmap2 = null;
            Bitmap bitmap3 = null;
            Bitmap bitmap4 = null;
            Bitmap bitmap5 = null;
            Bitmap bitmap6 = null;
            try
            {
                // A side with a non-positive size gives null and is skipped when compositing
                // below.
                bitmap3 = CreateBorderBitmap(compositeAttr.GetLeftBorderSize(), ShadowWindowTypes.Left, compositeAttr.SkinPainter, compositeAttr.IsActive, scaleDpi);
                bitmap4 = CreateBorderBitmap(compositeAttr.GetTopBorderSize(), ShadowWindowTypes.Top, compositeAttr.SkinPainter, compositeAttr.IsActive, scaleDpi);
                bitmap5 = CreateBorderBitmap(compositeAttr.GetRightBorderSize(), ShadowWindowTypes.Right, compositeAttr.SkinPainter, compositeAttr.IsActive, scaleDpi);
                bitmap6 = CreateBorderBitmap(compositeAttr.GetBottomBorderSize(), ShadowWindowTypes.Bottom, compositeAttr.SkinPainter, compositeAttr.IsActive, scaleDpi);
                bitmap2 = new Bitmap(compositeBmpSize.Width, compositeBmpSize.Height);
                SkinCounters.CreateBitmap++;
                // The memory estimate assumes 4 bytes per pixel, so 100 x 20 adds 8000.
                SkinCounters.CreateBitmapMemSize += compositeBmpSize.Width * compositeBmpSize.Height * 4;
                using (Graphics g = Graphics.FromImage(bitmap2))
                {
                    // The padding strips are filled first so that the side images drawn afterwards
                    // sit on top of them.
                    DrawTransparentBrush(compositeAttr, compositeBmpSize, g);
                    if (bitmap3 != null) g.DrawImageUnscaled(bitmap3, compositeAttr.Padding, compositeAttr.Padding);
                    if (bitmap4 != null) g.DrawImageUnscaled(bitmap4, compositeAttr.LeftBorderSize.Width, compositeAttr.Padding);
                    if (bitmap5 != null) g.DrawImageUnscaled(bitmap5, compositeAttr.LeftBorderSize.Width + compositeAttr.TopBorderSize.Width, compositeAttr.Padding);
                    if (bitmap6 != null) g.DrawImageUnscaled(bitmap6, compositeAttr.LeftBorderSize.Width, compositeBmpSize.Height - compositeAttr.BottomBorderSize.Height);
                }
                // The active flag is stored only after all drawing succeeded, together with the
                // bitmap it describes.
                activeCore = compositeAttr.IsActive;
                CachedBitmap = bitmap2;
            }
            catch
            {
                // Any failure drops the half-built composite and clears the cache, which also
                // releases the previous cached bitmap. The finally block still runs after this
                // return.
                if (bitmap2 != null)
                {
                    SkinCounters.DisposeBitmapCounter++;
                    DisposeHelper.Dispose(ref bitmap2);
                }
                CachedBitmap = null;
                return null;
            }
            finally
            {
                // The side bitmaps are only intermediates already copied into the composite, so
                // they are released on success and on failure alike.
                DisposeHelper.Dispose(ref bitmap3);
                DisposeHelper.Dispose(ref bitmap4);
                DisposeHelper.Dispose(ref bitmap5);
                DisposeHelper.Dispose(ref bitmap6);
                SkinCounters.DisposeBitmapCounter += 4;
            }
            return bitmap2;
        }

        internal bool CanUseCachedBitmap(CompositeBitmapAttributes compositeAttr)
        {
            return activeCore == compositeAttr.IsActive && CachedBitmap != null && CachedBitmap.Size == compositeAttr.CompositeBmpSize;
        }

        /// <summary>
        /// Skipped when Padding is zero. Otherwise each side's full rectangle is filled from the
        /// top edge, while the side images start Padding pixels in, so the strip they leave gets
        /// the brush colour instead of staying untouched.
        /// </summary>
        private static void DrawTransparentBrush(CompositeBitmapAttributes compositeAttr, Size size, Graphics g)
        {
            if (compositeAttr.Padding == 0)
            {
                return;
            }

            g.FillRectangle(TransparentBrush, new Rectangle(0, 0, compositeAttr.LeftBorderSize.Width, compositeAttr.LeftBorderSize.Height));
            g.FillRectangle(TransparentBrush, new Rectangle(compositeAttr.LeftBorderSize.Width, 0, compositeAttr.TopBorderSize.Width, compositeAttr.TopBorderSize.Height));
            g.FillRectangle(TransparentBrush, new Rectangle(compositeAttr.LeftBorderSize.Width + compositeAttr.TopBorderSize.Width, 0, compositeAttr.RightBorderSize.Width, compositeAttr.RightBorderSize.Height));
            g.FillRectangle(TransparentBrush, new Rectangle(compositeAttr.LeftBorderSize.Width, size.Height - compositeAttr.BottomBorderSize.Height, compositeAttr.BottomBorderSize.Width, compositeAttr.BottomBorderSize.Height));
        }

        static Brush TransparentBrush
        {
            get
            {
                if (transparentBrushCore == null)
                {
                    // Black at alpha 1 out of 255: nearly invisible, but not fully transparent.
                    transparentBrushCore = new SolidBrush(Color.FromArgb(1, 0, 0, 0));
                }

                return transparentBrushCore;
            }
        }

        /// <summary>
        /// Draws at Point.Empty so the painter's bounds are local to the new bitmap. The caller
        /// owns the result and must dispose it.
        /// </summary>
        private Bitmap CreateBorderBitmap(Size imageSize, ShadowWindowTypes type, SkinShadowWindowPainter painter, bool isActive, ScaleHelper scaleDpi)
        {
            if (imageSize.Width <= 0 || imageSize.Height <= 0)
            {
                return null;
            }

            Bitmap bitmap = new Bitmap(imageSize.Width, imageSize.Height);
            SkinCounters.CreateBitmap++;
            SkinCounters.CreateBitmapMemSize += imageSize.Width * imageSize.Height * 4;
            using (Graphics graphics = Graphics.FromImage(bitmap))
            {
                using (GraphicsCache cache = new GraphicsCache(graphics, scaleDpi))
                {
                    DrawBorderBitmap(Point.Empty, imageSize, type, painter, isActive, cache);
                }
            }
            return bitmap;
        }

        /// <summary>
        /// Wraps position, size, side and active flag in a ShadowWindowInfo in the Normal state and
        /// lets the painter do all drawing. The target can be a side bitmap or the resize surface.
        /// </summary>
        private static void DrawBorderBitmap(Point imageLocation, Size imageSize, ShadowWindowTypes type, SkinShadowWindowPainter painter, bool isActive, GraphicsCache cache)
        {
            ShadowWindowInfo windowInfo = new ShadowWindowInfo
            {
                WindowType = type,
                Active = isActive,
                Bounds = new Rectangle(imageLocation.X, imageLocation.Y, imageSize.Width, imageSize.Height),
                State = ObjectState.Normal,
                Cache = cache
            };

            painter.DrawObject(windowInfo);
        }
    }
}
