/*
 * Each call creates a new wrapped Direct2D or WIC imaging factory, which the caller owns and must
 * dispose.
 */
using System.Security.Permissions;

namespace CYMENEX.Utils.DirectXPaint.Svg
{
    internal static class Direct2DFactory
    {
        public static D2D1Factory CreateDeviceFactory()
        {
            return new D2D1Factory(D2DFunctions.CreateFactory());
        }

        public static WicImageFactory CreateWicImageFactory()
        {
            return new WicImageFactory((IWICImagingFactory)new WICImagingFactory());
        }
    }
}
