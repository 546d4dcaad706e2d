/*
 * Gives a color's red, green and blue as six uppercase hex digits, ignoring alpha: (255, 128, 0)
 * gives FF8000.
 */
using System.Drawing;

namespace CYMENEX.Utils.DirectXPaint.Svg
{
    internal static class ColorExtensions
    {
        public static string ToHex(this Color @this)
        {
            return @this.R.ToString("X2") + @this.G.ToString("X2") + @this.B.ToString("X2");
        }
    }
}
