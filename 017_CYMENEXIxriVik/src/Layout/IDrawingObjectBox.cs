/*
 * Exposes a drawing object's bounds, three relative rectangles for its content, actual size and
 * outline, and whether it has been formatted.
 */
namespace CYMENEX.IxriVik.Layout {
	#region IDrawingObjectBox
	public interface IDrawingObjectBox {
		System.Drawing.Rectangle RelativeContentBounds { get; set; }
		System.Drawing.Rectangle Bounds { get; set; }
		System.Drawing.Rectangle RelativeActualSizeBounds { get; set; }
		System.Drawing.Rectangle RelativeOutlineBounds { get; set; }
        bool Formatted { get; set; }
	}
	#endregion
}
