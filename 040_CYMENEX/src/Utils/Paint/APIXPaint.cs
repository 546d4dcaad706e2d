/*
 * Converts between System.Drawing colors and the integer layout where red is the low byte and blue
 * the third byte.
 */
using CYMENEX.Utils.Drawing;
using System.Drawing;
using System.Security;

namespace CYMENEX.Utils.Paint
{
	[SuppressUnmanagedCodeSecurity]
	public class APIXPaint
	{
		internal static int ColorToGDIColor(Color color)
		{
			int num = color.ToArgb() & 16777215;
			// Swaps the red and blue bytes: pure red 0xFF0000 becomes 0x0000FF, and green stays
			// put.
			return (num >> 16) + (num & 65280) + ((num & 255) << 16);
		}

		internal static Color GDIColorToColor(int color)
		{
			return Color.FromArgb(color & 255, color >> 8 & 255, color >> 16 & 255);
		}
	}
}
