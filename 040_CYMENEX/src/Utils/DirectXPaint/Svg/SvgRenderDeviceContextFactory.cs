/*
 * Builds an SVG render context of the given size. It creates Direct2D and WIC factories, makes a
 * WIC bitmap of that size and a render target on it, and releases both factory wrappers in finally
 * whether construction succeeds or throws. The returned context owns the bitmap.
 */
using System.Drawing;
using System.Security;
using System.Security.Permissions;

namespace CYMENEX.Utils.DirectXPaint.Svg
{
    internal static class SvgRenderDeviceContextFactory
    {
        [SecuritySafeCritical]
        public static SvgRenderDeviceContext Create(Size size)
        {
            D2D1Factory d2D1Factory = null;
            WicImageFactory wicImageFactory = null;
            SvgRenderDeviceContext result;
            try
            {
                d2D1Factory = Direct2DFactory.CreateDeviceFactory();
                wicImageFactory = Direct2DFactory.CreateWicImageFactory();
                IWICBitmap wicBitmap = wicImageFactory.CreateWicBitmap(size);
                result = new SvgRenderDeviceContext(d2D1Factory.CreateWicBitmapRenderTarget(wicBitmap), wicBitmap);
            }
            finally
            {
                if (wicImageFactory != null)
                {
                    wicImageFactory.Dispose();
                }
                if (d2D1Factory != null)
                {
                    d2D1Factory.Dispose();
                }
            }
            return result;
        }
    }
}
