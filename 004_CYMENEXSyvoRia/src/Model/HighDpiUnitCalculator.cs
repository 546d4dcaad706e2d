/*
 * Scales values laid out at the 96 DPI baseline to a given DPI by multiplying by dpi/96, with a
 * separate DPI per axis where width and height are handled apart. The int overloads truncate the
 * scaled value toward zero, while the methods ending in D return it with its fraction.
 */
using System.Drawing;

namespace CYMENEX.SyvoRia.Model {
	public static class HighDpiUnitCalculator
	{
		const double dpi96 = 96d;

		public static Size GetCorrectedSize(Size currentSize, float dpiX, float dpiY) {
			int correctedWidth = GetCorrectedWidth(currentSize.Width, dpiX);
			int correctedHeight = GetCorrectedHeight(currentSize.Height, dpiY);
			return new Size(correctedWidth, correctedHeight);
		}

		public static int GetCorrectedSize(int currentSize, float dpi)
		{
			// The cast truncates: 15 at 120 DPI is 18.75, which gives 18, while 10 at 144 DPI
			// gives exactly 15.
			double size = (double)currentSize * dpi / dpi96;
			return (int)size;
		}
		public static int GetCorrectedSize(double currentSize, float dpi)
		{
			double size = (double)currentSize * dpi / dpi96;
			return (int)size;
		}

		public static int GetCorrectedWidth(int currentWidth, float dpiX)
		{
			double width = (double)currentWidth * dpiX / dpi96;
			return (int)width;
		}
		public static int GetCorrectedHeight(int currentHeight, float dpiY)
		{
			double height = (double)currentHeight * dpiY / dpi96;
			return (int)height;
		}

		public static int GetCorrectedWidth(double currentWidth, float dpiX)
		{
			double width = (double)currentWidth * dpiX / dpi96;
			return (int)width;
		}
		public static int GetCorrectedHeight(double currentHeight, float dpiY)
		{
			double height = (double)currentHeight * dpiY / dpi96;
			return (int)height;
		}

		/// <summary>
		/// Keeps the fraction, so 15 at 120 DPI stays 18.75.
		/// </summary>
		public static double GetCorrectedSizeD(double currentSize, float dpi)
		{
			return (double)currentSize * dpi / dpi96;
		}

		public static double GetCorrectedWidthD(double currentWidth, float dpiX)
		{
			return (double)currentWidth * dpiX / dpi96;
		}
		public static double GetCorrectedHeightD(double currentHeight, float dpiY)
		{
			return (double)currentHeight * dpiY / dpi96;
		}


		/// <summary>
		/// Ratio to the baseline: 144 gives 1.5 and 96 gives 1.
		/// </summary>
		public static double GetScaleFactor(float dpi)
		{
			return dpi / (double)dpi96;
		}
	}
}
