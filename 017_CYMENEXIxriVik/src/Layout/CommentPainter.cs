/*
 * Builds a closed rounded-rectangle path for drawing comments. Its corner radius is limited so
 * that the arcs fit inside the rectangle.
 */
using System.Drawing;
using CYMENEX.Drawing;

namespace CYMENEX.IxriVik.Layout {
	public class CommentPainter {
		#region CreatePathRoundedRectangle
		/// <summary>
		/// Four 90-degree corner arcs are joined by the four straight edges. The sequence starts at
		/// the top-left corner from 180 degrees, then goes across the top, down the right side and
		/// along the bottom. Each arc's bounding square is twice the clamped radius.
		/// </summary>
		public DXGraphicsPath CreatePathRoundedRectangle(Rectangle rect, int radius) {
			radius = CalculateRadius(radius, rect.Height, rect.Width);
			DXGraphicsPath roundedRectangle = new DXGraphicsPath(DXFillMode.Alternate);
			roundedRectangle.AddArc(rect.Left, rect.Top, radius * 2, radius * 2, 180, 90);
			roundedRectangle.AddLine(rect.Left + radius, rect.Top, rect.Right - radius, rect.Top);
			roundedRectangle.AddArc(rect.Right - radius * 2, rect.Top, radius * 2, radius * 2, 270, 90);
			roundedRectangle.AddLine(rect.Right, rect.Top + radius, rect.Right, rect.Bottom - radius);
			roundedRectangle.AddArc(rect.Right - radius * 2, rect.Bottom - radius * 2, radius * 2, radius * 2, 0, 90);
			roundedRectangle.AddLine(rect.Left + radius, rect.Bottom, rect.Right - radius, rect.Bottom);
			roundedRectangle.AddArc(rect.Left, rect.Bottom - radius * 2, radius * 2, radius * 2, 90, 90);
			roundedRectangle.AddLine(rect.Left, rect.Top + radius, rect.Left, rect.Bottom - radius);
			roundedRectangle.CloseFigure();
			return roundedRectangle;
		}
		#endregion
		#region CalculateRadius
		/// <summary>
		/// Caps the radius at half the height and half the width, using integer division. For
		/// example, radius 10 on a 30 by 12 rectangle becomes 6, so opposite corner arcs never
		/// overlap.
		/// </summary>
		int CalculateRadius(int radius, int height, int width) {
			int result = radius;
			if (result > height / 2)
				result = height / 2;
			if (result > width / 2)
				result = width / 2;
			return result;
		}
		#endregion
	}
}
