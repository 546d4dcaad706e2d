/*
 * Normalizes colors to fully opaque ones, and turns empty or transparent colors into empty.
 */
using System.Drawing;

using CYMENEX.Utils;
namespace CYMENEX.SyvoRia.Utils {
	static class ColorExtensions {
		public static bool IsTransparentOrEmpty(Color color) {
			return color == DXColor.Empty || color == DXColor.Transparent;
		}
		public static Color RemoveTransparency(this Color value) {
			if (IsTransparentOrEmpty(value))
				return DXColor.Empty;
			// Any partial alpha, such as A = 128, becomes 255 and the RGB channels stay the same.
			if (value.A != 0xff)
				return DXColor.FromArgb(255, value.R, value.G, value.B);
			return value;
		}
	}
}
