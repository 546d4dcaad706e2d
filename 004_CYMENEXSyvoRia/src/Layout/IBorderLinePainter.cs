/*
 * Border line drawing for each border line class, built on IPatternLinePainter<XlBorderLineStyle>.
 * Each of the thirteen line classes has two overloads: one takes RectangleF bounds, and the other
 * takes two end points and a thickness. C# chooses among the overloads by the argument's
 * compile-time type, so a caller must hold the concrete line class to reach its overload. A new
 * line class needs an overload in both groups and in every implementation.
 */
using System.Drawing;
using CYMENEX.Export.Xl;
using CYMENEX.Office.Model;

namespace CYMENEX.SyvoRia.Layout {
	public interface IBorderLinePainter : IPatternLinePainter<XlBorderLineStyle> {
		/// <summary>
		/// There is no thickness argument here, so any width must come from the bounds or from the
		/// implementation.
		/// </summary>
		void DrawBorderLine(BorderLineThin border, RectangleF bounds, Color color);
		void DrawBorderLine(BorderLineMedium border, RectangleF bounds, Color color);
		void DrawBorderLine(BorderLineDashed border, RectangleF bounds, Color color);
		void DrawBorderLine(BorderLineDotted border, RectangleF bounds, Color color);
		void DrawBorderLine(BorderLineThick border, RectangleF bounds, Color color);
		void DrawBorderLine(BorderLineDouble border, RectangleF bounds, Color color);
		void DrawBorderLine(BorderLineHair border, RectangleF bounds, Color color);
		void DrawBorderLine(BorderLineMediumDashed border, RectangleF bounds, Color color);
		void DrawBorderLine(BorderLineDashDot border, RectangleF bounds, Color color);
		void DrawBorderLine(BorderLineMediumDashDot border, RectangleF bounds, Color color);
		void DrawBorderLine(BorderLineDashDotDot border, RectangleF bounds, Color color);
		void DrawBorderLine(BorderLineMediumDashDotDot border, RectangleF bounds, Color color);
		void DrawBorderLine(BorderLineSlantDashDot border, RectangleF bounds, Color color);
		/// <summary>
		/// Thickness is a float, so fractional widths such as 0.5 can be passed.
		/// </summary>
		void DrawBorderLine(BorderLineThin border, PointF from, PointF to, Color color, float thickness);
		void DrawBorderLine(BorderLineMedium border, PointF from, PointF to, Color color, float thickness);
		void DrawBorderLine(BorderLineDashed border, PointF from, PointF to, Color color, float thickness);
		void DrawBorderLine(BorderLineDotted border, PointF from, PointF to, Color color, float thickness);
		void DrawBorderLine(BorderLineThick border, PointF from, PointF to, Color color, float thickness);
		void DrawBorderLine(BorderLineDouble border, PointF from, PointF to, Color color, float thickness);
		void DrawBorderLine(BorderLineHair border, PointF from, PointF to, Color color, float thickness);
		void DrawBorderLine(BorderLineMediumDashed border, PointF from, PointF to, Color color, float thickness);
		void DrawBorderLine(BorderLineDashDot border, PointF from, PointF to, Color color, float thickness);
		void DrawBorderLine(BorderLineMediumDashDot border, PointF from, PointF to, Color color, float thickness);
		void DrawBorderLine(BorderLineDashDotDot border, PointF from, PointF to, Color color, float thickness);
		void DrawBorderLine(BorderLineMediumDashDotDot border, PointF from, PointF to, Color color, float thickness);
		void DrawBorderLine(BorderLineSlantDashDot border, PointF from, PointF to, Color color, float thickness);
	}
}
