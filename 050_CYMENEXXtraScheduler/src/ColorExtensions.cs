/*
 * Color extension methods for grayscale level, brightness shift, inversion and alpha replacement;
 * each returns a new Color and keeps the source alpha unless told otherwise.
 */
using System;
using System.Drawing;

namespace CYMENEX.XtraScheduler
{
	internal static class ColorExtensions
	{
		static int Clamp(int x, int min, int max) { return Math.Min(Math.Max(x, min), max); }
		/// <summary>
		/// The weights sum to 1, so the result stays within 0..255; for example (255,0,0) gives
		/// round(76.245) = 76.
		/// </summary>
		public static int ToGrayscale(this Color c) { return (int)Math.Round(c.R * 0.299 + c.G * 0.587 + c.B * 0.114); }
		/// <summary>
		/// Adds the same offset to R, G and B and clamps each to 0..255; for example R 250 with +10
		/// becomes 255, and G 5 with -10 becomes 0.
		/// </summary>
		public static Color AdjustIntensity(this Color c, int intensity) {
			return Color.FromArgb(c.A, (byte)Clamp(c.R + intensity, 0, 255), (byte)Clamp(c.G + intensity, 0, 255), (byte)Clamp(c.B + intensity, 0, 255));
		}
		public static Color Invert(this Color c) { return Color.FromArgb(c.A, 255 - c.R, 255 - c.G, 255 - c.B); }
		/// <summary>
		/// The alpha must be within 0..255, or Color.FromArgb throws ArgumentException.
		/// </summary>
		public static Color ToTransparent(this Color c, int alpha) { return Color.FromArgb(alpha, c); }
	}
}
