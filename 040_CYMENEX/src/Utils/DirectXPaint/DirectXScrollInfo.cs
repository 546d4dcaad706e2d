/*
 * Carries scroll bounds, offset, a dirty-rectangle array and one extra dirty rectangle.
 */
namespace CYMENEX.Utils.DirectXPaint
{
	using System.Drawing;

	public class DirectXScrollInfo
	{
		public Rectangle Bounds
		{
			get;
			set;
		}

		public Point Offset
		{
			get;
			set;
		}

		public Rectangle[] DirtyBounds
		{
			get;
			set;
		}

		public Rectangle ExtraDirtyRect
		{
			get;
			set;
		}
	}
}
