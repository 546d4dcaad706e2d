/*
 * Static helpers that turn office drawing settings into chart model values. They map outline
 * dashing to a dash style, a gradient fill to one averaged colour, and a fixed angle to a rounded
 * integer angle. They also map error bar types to error bar directions, throwing ArgumentException
 * for any other type.
 */
using CYMENEX.SyvoRia.Model.History;
using CYMENEX.Charts.Customization;
using CYMENEX.Charts.UI;
using CYMENEX.Charts.Model;
using CYMENEX.Charts.Services;
using CYMENEX.Charts.Native.Printing;
using CYMENEX.Office.Drawing;
using CYMENEX.Office.Utils;
using System;
namespace CYMENEX.SyvoRia.Model {
	#region ChartUtils
	static class ChartUtils {
		#region Fields
		/// <summary>
		/// FromPositiveFixedAngle treats this rotation as no rotation and returns 0 for it instead
		/// of converting it.
		/// </summary>
		const int DefaultRotation = -60000000;
		#endregion
		/// <summary>
		/// The Sys, Lg and plain variants of each pattern collapse to one dash style. Solid, and
		/// any dashing not listed, draws solid.
		/// </summary>
		public static DashStyle GetDashStyle(OutlineDashing outlineDashing) {
			switch (outlineDashing) {
				case OutlineDashing.SysDash:
				case OutlineDashing.Dash:
				case OutlineDashing.LgDash:
					return DashStyle.Dash;
				case OutlineDashing.SysDot:
				case OutlineDashing.Dot:
					return DashStyle.Dot;
				case OutlineDashing.SysDashDot:
				case OutlineDashing.DashDot:
				case OutlineDashing.LgDashDot:
					return DashStyle.DashDot;
				case OutlineDashing.SysDashDotDot:
				case OutlineDashing.LgDashDotDot:
					return DashStyle.DashDotDot;
				case OutlineDashing.Solid:
					return DashStyle.Solid;
				default:
					return DashStyle.Solid;
			}
		}
		/// <summary>
		/// Each channel is the plain mean over all stops, truncated by the byte cast. For example,
		/// alpha values of 255 and 0 average to 127.5, which is stored as 127.
		/// </summary>
		public static ColorARGB GetGradientAverageColor(DrawingGradientFill gradientFill) {
			double a = 0;
			double r = 0;
			double g = 0;
			double b = 0;
			foreach (DrawingGradientStop stop in gradientFill.GradientStops) {
				ColorARGB stopColor = stop.Color.FinalColor.ToChartModelColor();
				a += stopColor.A;
				r += stopColor.R;
				g += stopColor.G;
				b += stopColor.B;
			}
			a /= gradientFill.GradientStops.Count;
			r /= gradientFill.GradientStops.Count;
			g /= gradientFill.GradientStops.Count;
			b /= gradientFill.GradientStops.Count;
			return new ColorARGB((byte)a, (byte)r, (byte)g, (byte)b);
		}
		public static int FromPositiveFixedAngle(int angle) {
			// Any other angle is converted by DrawingValueConverter and rounded to the nearest
			// integer.
			return angle == DefaultRotation ? 0 : (int)Math.Round(DrawingValueConverter.FromPositiveFixedAngle(angle));
		}
		public static ErrorBarsDirection GetErrorBarsDirection(ErrorBarType barType) {
			switch(barType) {
				case ErrorBarType.Both: return ErrorBarsDirection.Both;
				case ErrorBarType.Minus: return ErrorBarsDirection.Minus;
				case ErrorBarType.Plus: return ErrorBarsDirection.Plus;
				default: throw new ArgumentException($"The {barType} error bar type is unknown.");
			}
		}
	}
	#endregion
}
