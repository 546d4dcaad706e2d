/*
 * Converts a System.Drawing color into a chart model ARGB color, keeping all four channels.
 */
using System.Drawing;
using CYMENEX.Charts.Model;

namespace CYMENEX.SyvoRia.Model {
	public static class ChartModelColorExtensions {
		public static ColorARGB ToChartModelColor(this Color color) { return new ColorARGB(color.A, color.R, color.G, color.B); }
	}
}
