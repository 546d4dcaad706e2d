/*
 * A Direct2D device context that draws into a WIC bitmap it owns and copies regions of that bitmap
 * out as GDI+ bitmaps. The bitmap wrapper is released before the base class releases the context,
 * and only then is the object marked disposed.
 */
using System;
using System.Drawing;
using System.Security;
using System.Security.Permissions;
using CYMENEX.Utils.Extensions;

namespace CYMENEX.Utils.DirectXPaint.Svg
{
    internal sealed class SvgRenderDeviceContext : Direct2DDeviceContext
    {
        [SecuritySafeCritical]
        public SvgRenderDeviceContext(ID2D1DeviceContext deviceContext, IWICBitmap wicBitmap) : base(deviceContext)
        {
            Guard.ArgumentNotNull(wicBitmap, nameof(wicBitmap));

            this.wicBitmap = new WicBitmap(wicBitmap);
        }

        /// <summary>
        /// Allocates a bitmap of the rect's size and copies the WIC pixels of rect into its locked
        /// buffer. The bitmap is unlocked in finally, even if the copy throws.
        /// </summary>
        public Image CreateImage(Rectangle rect)
        {
            Bitmap bitmap = new Bitmap(rect.Width, rect.Height);
            System.Drawing.Imaging.BitmapData bitmapData = bitmap.Lock(System.Drawing.Imaging.ImageLockMode.WriteOnly);
            try
            {
                this.wicBitmap.CopyTo(bitmapData.Stride, bitmapData.GetSize(), bitmapData.Scan0, rect);
            }
            finally
            {
                bitmap.Unlock(bitmapData);
            }
            return bitmap;
        }

        /// <summary>
        /// A pure translation, so the next draw lands with its origin at point, the cell's top-left
        /// corner.
        /// </summary>
        public void SetTransform(Point point)
        {
            D2D_MATRIX_3X2_F transform = D2D_MATRIX_3X2_F.Transform(point);
            Instance.SetTransform(ref transform);
        }

        /// <summary>
        /// Color.Empty has all ARGB components zero, so the surface is cleared to fully
        /// transparent.
        /// </summary>
        public void ClearContext()
        {
            Clear(new D2D_COLOR_F(Color.Empty));
        }

        protected override void DisposeCore()
        {
            if (this.wicBitmap != null)
            {
                this.wicBitmap.Dispose();
            }
            base.DisposeCore();
            this.isDisposed = true;
        }

        public bool IsDisposed
        {
            get { return this.isDisposed; }
        }

        /// <summary>
        /// Cast to ID2D1DeviceContext5 because creating and drawing SVG documents needs that
        /// interface.
        /// </summary>
        public ID2D1DeviceContext5 DeviceContext
        {
            get { return (ID2D1DeviceContext5)this.Instance; }
        }

        private readonly WicBitmap wicBitmap;

        private bool isDisposed;
    }
}
