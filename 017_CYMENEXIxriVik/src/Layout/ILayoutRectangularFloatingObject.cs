/*
 * Exposes a floating object's bounds, its position, and whether text may flow on its left or
 * right.
 */
using System.Drawing;
namespace CYMENEX.IxriVik.Layout {
	#region ILayoutRectangularFloatingObject
	public interface ILayoutRectangularFloatingObject {
		bool CanPutTextAtLeft { get; }
		bool CanPutTextAtRight { get; }
		Rectangle Bounds { get; }
		int X { get; }
		int Y { get; }
	}
	#endregion
}
