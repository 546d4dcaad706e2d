using System;
using System.Drawing;
using CYMENEX.Office.Utils;
using CYMENEX.XtraPrinting.Native.TextRotation;

namespace CYMENEX.SyvoRia.Printing {
	public static class RotatedTextCalculator {
		/// <summary>
		/// An angle of exactly plus or minus 90 uses the cell height directly, which avoids
		/// tan(90).
		/// </summary>
		public static int CalculateRotatedWidth(Size size, int angle) {
			return RotatedTextUtils.IsRotated(angle) ?
				(angle == 90 || angle == -90) ? size.Height : CalculateRotatedWidth(size.Width, size.Height, angle) :
				size.Width;
		}
		private static int CalculateRotatedWidth(float width, float height, float angle) {
			// The angle is folded into the range 0 to 90, since the width is symmetric in each
			// quadrant. For example, -30 becomes 330, then 30.
			angle %= 360;
			if (angle < 0)
				angle += 360;
			if (angle > 180)
				angle -= 2 * (angle - 180);
			if (angle > 90)
				angle = 180 - angle;
			// The longest segment at this angle inside the box is limited by whichever side the
			// ray hits first. That depends on whether tan(angle) is larger than height/width.
			return Math.Tan(RotatedTextHelper.GetAngleInRadians(angle)) > height / width ? CalculateHypotenuse(height, 90 - angle) : CalculateHypotenuse(width, angle);
		}
		private static int CalculateHypotenuse(float cathetus, float angle) {
			// The hypotenuse is the cathetus times the square root of 1 + tan^2. For example,
			// width 100 at 30 degrees gives about 115. The result is truncated to an int.
			return (int)Math.Sqrt(Math.Pow(cathetus, 2) + Math.Pow(cathetus * (float)Math.Tan(RotatedTextHelper.GetAngleInRadians(angle)), 2));
		}
	}
}
