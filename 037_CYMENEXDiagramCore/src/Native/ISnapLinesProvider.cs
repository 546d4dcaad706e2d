/*
 * Snaps a resize point or a moved rectangle, and computes AxisLine snap lines for moving and
 * resizing; resizing takes Rect_Angle bounds.
 */
using System.Windows;

namespace CYMENEX.Diagram.Core.Native {
	public interface ISnapLinesProvider {
		SnapPointResult SnapPointOnResize(Point point, Point snappedPoint, Rect_Angle bounds, Size minSize, ResizeMode mode, bool useProportionalResizing);
		SnapOffsetResult SnapRectOnMove(Rect rect, Point snappedOffset);
		AxisLine[] CalcSnapLinesOnMove(Rect rect);
		AxisLine[] CalcSnapLinesOnResize(Rect_Angle bounds, ResizeMode mode);
	}
}
