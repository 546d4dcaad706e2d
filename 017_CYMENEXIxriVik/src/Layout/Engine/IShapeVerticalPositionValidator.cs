/*
 * Validates shape bounds against a run and its placement info and returns the resulting rectangle.
 * The file also declares contracts for a shape box's text content bounds and for space boxes with
 * minimum and measured widths.
 */
using System.Drawing;
using CYMENEX.IxriVik.Model;
namespace CYMENEX.IxriVik.Layout.Engine {
	public interface IShapeVerticalPositionValidator {
		Rectangle Validate(Rectangle shapeBounds, DrawingObjectContainerRun run, FloatingObjectTargetPlacementInfo placementInfo);
	}
}
namespace CYMENEX.IxriVik.Layout {
	#region IShapeBoxTextContentLayout
	public interface IShapeBoxTextContentLayout {
		Rectangle ContentBounds { get; set; }
		DocumentLayout DocumentLayout { get; set; }
	}
	#endregion
	#region ISpaceBox
	public interface ISpaceBox {
		int MinWidth { get; set; }
		int MeasuredWidth { get; set; }
		Box Box { get; }
	}
	#endregion
}
