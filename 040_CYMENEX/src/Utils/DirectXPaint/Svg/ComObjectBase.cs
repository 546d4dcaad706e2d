/*
 * Disposable wrappers around COM interfaces. The base class requires a non-null object and
 * releases its runtime callable wrapper on Dispose. Each subclass exposes one Direct2D or WIC call
 * with fixed settings: software, GDI-compatible render targets and 32-bit premultiplied BGRA
 * pixels, so render targets and bitmaps agree on layout.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Security;
using System.Security.Permissions;

namespace CYMENEX.Utils.DirectXPaint.Svg
{
    internal abstract class ComObjectBase<T> : IDisposable where T : class
    {
        public ComObjectBase(T @object)
        {
            Guard.ArgumentNotNull(@object, nameof(@object));

            this.@object = @object;
        }

        /// <summary>
        /// Releases the runtime callable wrapper's reference through Marshal.ReleaseComObject.
        /// After that, the object must not be used through Object.
        /// </summary>
        [SecuritySafeCritical]
        public void Dispose()
        {
            if (this.@object != null)
            {
                Marshal.ReleaseComObject(this.@object);
            }
        }

        public T Object
        {
            get { return this.@object; }
        }

        private readonly T @object;
    }

    internal sealed class D2D1Factory : ComObjectBase<ID2D1Factory1>
    {
        public D2D1Factory(ID2D1Factory1 factory) : base(factory)
        {
        }

        /// <summary>
        /// The render target draws straight into wicBitmap. It is cast to ID2D1DeviceContext
        /// because the SVG renderer needs device-context features.
        /// </summary>
        public ID2D1DeviceContext CreateWicBitmapRenderTarget(IWICBitmap wicBitmap)
        {
            D2D1_RENDER_TARGET_PROPERTIES renderTargetProperties = CreateProperties();
            return (ID2D1DeviceContext)Object.CreateWicBitmapRenderTarget(wicBitmap, ref renderTargetProperties);
        }

        /// <summary>
        /// The software type keeps rendering off the GPU, and the pixel format matches the WIC
        /// 32bppPBGRA bitmap.
        /// </summary>
        private static D2D1_RENDER_TARGET_PROPERTIES CreateProperties()
        {
            return new D2D1_RENDER_TARGET_PROPERTIES()
            {
                usage = D2D1_RENDER_TARGET_USAGE.GDI_COMPATIBLE,
                type = D2D1_RENDER_TARGET_TYPE.SOFTWARE,
                pixelFormat = new D2D1_PIXEL_FORMAT(DXGI_FORMAT.B8G8R8A8_UNORM, D2D1_ALPHA_MODE.PREMULTIPLIED)
            };
        }
    }

    internal sealed class WicImageFactory : ComObjectBase<IWICImagingFactory>
    {
        public WicImageFactory(IWICImagingFactory factory) : base(factory)
        {
        }

        public IWICBitmap CreateWicBitmap(Size sz)
        {
            // Cache-on-load keeps the pixels in memory, and the stride follows from the width at 4
            // bytes per pixel.
            return this.Object.CreateBitmap((uint)sz.Width, (uint)sz.Height, ref WICPixelFormatGUID.WICPixelFormat32bppPBGRA, WICBitmapCreateCacheOption.WICBitmapCacheOnLoad);
        }
    }

    internal sealed class WicBitmap : ComObjectBase<IWICBitmap>
    {
        public WicBitmap(IWICBitmap wicBitmap) : base(wicBitmap)
        {
        }

        /// <summary>
        /// Copies only rect. bufferSize must cover the rect's height times stride, and stride must
        /// fit the rect's width at 4 bytes per pixel.
        /// </summary>
        public void CopyTo(int stride, int bufferSize, IntPtr ptr, Rectangle rect)
        {
            WICRect wRect = new WICRect(rect);
            Object.CopyPixels(ref wRect, (uint)stride, (uint)bufferSize, ptr);
        }
    }
}
