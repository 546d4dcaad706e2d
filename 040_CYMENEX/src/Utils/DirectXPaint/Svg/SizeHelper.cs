/*
 * Grows a size in place so that each dimension reaches at least the given value: 100×50 with 80
 * and 70 becomes 100×70.
 */
using System.Drawing;

namespace CYMENEX.Utils.DirectXPaint.Svg
{
    internal static class SizeHelper
    {
        public static void EnsureSize(ref Size size, int width, int height)
        {
            if (size.Width < width)
            {
                size.Width = width;
            }
            if (size.Height < height)
            {
                size.Height = height;
            }
        }
    }
}
