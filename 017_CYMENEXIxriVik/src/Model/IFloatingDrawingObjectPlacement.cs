/*
 * Declares read-only placement data for floating drawing objects. It includes absolute and
 * percentage offsets, and alignment and position types on each axis. It also includes actual width
 * and height, relative-size flags with their relative sizes, and whether layout happens in a table
 * cell.
 */
namespace CYMENEX.IxriVik.Model {
	public interface IFloatingDrawingObjectPlacement {
		int HorizontalOffset { get; }
		int VerticalOffset { get; }
		int PercentHorizontalOffset { get; }
		int PercentVerticalOffset { get; }
		DrawingObjectHorizontalPositionAlignment HorizontalPositionAlignment { get; }
		DrawingObjectVerticalPositionAlignment VerticalPositionAlignment { get; }
		DrawingObjectHorizontalPositionType HorizontalPositionType { get; }
		DrawingObjectVerticalPositionType VerticalPositionType { get; }
		int ActualWidth { get; }
		int ActualHeight { get; }
		bool UseRelativeHorizontalSize { get; }
		bool UseRelativeVerticalSize { get; }
		bool LayoutInTableCell { get; }
		DrawingObjectRelativeHorizontalSize RelativeHorizontalSize { get; }
		DrawingObjectRelativeVerticalSize RelativeVerticalSize { get; }
	}
}
