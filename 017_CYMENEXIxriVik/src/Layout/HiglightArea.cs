/*
 * Pairs a colour with a rectangle to highlight, and lets single areas or a whole list be shifted
 * by a pixel delta.
 */
using System.Collections.Generic;
using System.Drawing;
namespace CYMENEX.IxriVik.Layout {
	public class HighlightArea {
		readonly Color color;
		/// <summary>
		/// Not readonly, because the move methods change the rectangle's X and Y in place.
		/// </summary>
		Rectangle bounds;
		public HighlightArea(System.Drawing.Color color, System.Drawing.Rectangle bounds) {
			this.color = color;
			this.bounds = bounds;
		}
		public System.Drawing.Color Color { get { return color; } }
		public System.Drawing.Rectangle Bounds { get { return bounds; } }
		/// <summary>
		/// Adds the delta to Y; a bounds at Y 40 moved by -15 ends at Y 25, and its size stays the
		/// same.
		/// </summary>
		public void MoveVertically(int deltaY) {
			bounds.Y += deltaY;
		}
		public void MoveHorizontally(int deltaX) {
			bounds.X += deltaX;
		}
	}
	public class HighlightAreaCollection : List<HighlightArea> {
		/// <summary>
		/// Applies the same delta to every area in the list.
		/// </summary>
		public void MoveVertically(int deltaY) {
			int count = Count;
			for (int i = 0; i < count; i++)
				this[i].MoveVertically(deltaY);
		}
		public void MoveHorizontally(int deltaX) {
			int count = Count;
			for (int i = 0; i < count; i++)
				this[i].MoveHorizontally(deltaX);
		}
	}
}
