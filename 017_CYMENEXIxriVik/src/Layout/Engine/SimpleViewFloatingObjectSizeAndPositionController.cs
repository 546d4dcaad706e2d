/*
 * Floating-object placement for a simple view. It uses its own vertical position validator and
 * limits rotated shapes only on the left, so they cannot start before the placement origin.
 */
using System;
using System.Drawing;
using CYMENEX.IxriVik.Layout;
using CYMENEX.IxriVik.Layout.Engine;
using CYMENEX.IxriVik.Model;

namespace CYMENEX.IxriVik.Layout.Engine {
	public class SimpleViewFloatingObjectSizeAndPositionController : FloatingObjectSizeAndPositionController {
		public SimpleViewFloatingObjectSizeAndPositionController(RowsController rowsController)
			: base (rowsController) {
		}
		protected override Rectangle ValidateRotatedShapeHorizontalPosition(Rectangle shapeBounds, DrawingObjectTextWrapType wrapType, IFloatingDrawingObjectPlacement placement) {
			// Only a left limit is applied. With an origin X of 50, a shape at X 20 moves to 50
			// while a shape at X 80 stays at 80, and no right edge is enforced.
			shapeBounds.X = Math.Max(CalculatePlacementInfo(placement, wrapType).OriginX, shapeBounds.X);
			return shapeBounds;
		}
		#region CreateVerticalPositionValidator
		protected override IShapeVerticalPositionValidator CreateVerticalPositionValidator() {
			return new SimpleViewIShapeVerticalPositionValidator();
		}
		#endregion
	}
}
