/*
 * Repeats ColorExtensions' grayscale, inversion and intensity formulas, taking the color by ref;
 * none of the methods assign to the argument, and each returns a new Color.
 */
using System;
using System.Drawing;

namespace CYMENEX.XtraScheduler
{
	internal static class ColorHelper
	{
		public static int ToGrayscale(ref Color c)
		{
			return (int)Math.Round(c.R * 0.299 + c.G * 0.587 + c.B * 0.114);
		}
		public static Color Invert(ref Color c)
		{
			return Color.FromArgb(c.A, 255 - c.R, 255 - c.G, 255 - c.B);
		}
		public static Color AdjustIntensity(ref Color c, int intensity)
		{
			return Color.FromArgb(c.A, (byte)Clamp(c.R + intensity, 0, 255), (byte)Clamp(c.G + intensity, 0, 255), (byte)Clamp(c.B + intensity, 0, 255));
		}
		static int Clamp(int x, int min, int max)
		{
			return Math.Min(Math.Max(x, min), max);
		}
	}
}
