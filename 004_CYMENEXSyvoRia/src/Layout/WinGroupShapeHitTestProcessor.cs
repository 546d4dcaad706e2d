/*
 * Hit-tests a group shape and its inner drawings on a worksheet, using a layout built from the
 * group with placeholder display taken from the view options. When the group is the selection's
 * current container, the group counts as selected, and its selected inner drawings are tested
 * first against their selection areas. Otherwise inner drawings are checked by plain hit test from
 * the last key to the first. The processor also maps an inner drawing's initial bounds through its
 * transforms to find its location.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using CYMENEX.Drawing;
using CYMENEX.Office.Drawing;
using CYMENEX.Office.Utils;

namespace CYMENEX.SyvoRia.Layout {
	#region WinGroupShapeHitTestProcessor
	public class WinGroupShapeHitTestProcessor : WinShapeHitTestProcessorBase<Model.GroupShape>, IGroupShapeHitTestProcessor {
		public WinGroupShapeHitTestProcessor(Model.GroupShape shape, Rectangle bounds)
			: base(shape, bounds) {
		}
		GroupShapeLayoutInfo GetGroupShapeLayoutInfo() {
			return (GroupShapeLayoutInfo)ShapeLayoutInfo;
		}
		protected override IShapeLayoutInfo CreateLayout(Model.GroupShape shape, Rectangle bounds) {
			return CYMENEX.SyvoRia.Drawing.SpreadsheetGroupShapesPainter.CreateLayout(shape, bounds, null, false, shape.DocumentModel.ViewOptions.ShowPlaceholders, true);
		}
		protected override int SelectionMargin { get { return 8; } }
		/// <summary>
		/// Returns the key of the inner drawing under the point, or -1. Checking selected drawings
		/// first lets a selected inner drawing's selection area win over another drawing at that
		/// point.
		/// </summary>
		public int GetInnerDrawingIndex(Point logicalPoint) {
			GroupShapeLayoutInfo groupShapeLayoutInfo = GetGroupShapeLayoutInfo();
			Dictionary<int, ShapeLayoutInfo> innerDrawingsOrder = groupShapeLayoutInfo.InnerDrawingsOrder;
			Model.SheetViewSelectionBase selection = Shape.DrawingObject.Sheet.Selection;
			if (selection.CurrentContainer == Shape) {
				foreach (int index in selection.SelectedDrawingIndexes)
					if (innerDrawingsOrder[index].SelectionHitTest(logicalPoint))
						return index;
			}
			List<int> keys = new List<int>(innerDrawingsOrder.Keys);
			// Keys are walked backwards in the dictionary's enumeration order, so later entries
			// take precedence over earlier ones.
			for (int i = keys.Count - 1; i >= 0; i--) {
				int index = keys[i];
				ShapeLayoutInfo layoutInfo = innerDrawingsOrder[index];
				if (layoutInfo.HitTest(logicalPoint))
					return index;
			}
			return -1;
		}
		public RectangleF GetInnerDrawingBounds(int index) {
			GroupShapeLayoutInfo groupShapeLayoutInfo = GetGroupShapeLayoutInfo();
			RectangleF bounds = groupShapeLayoutInfo.InnerDrawingsOrder[index].InitialBounds;
			DXMatrix innerTransform = groupShapeLayoutInfo.InnerDrawingsOrder[index].ShapeTransform;
			// Without an inner transform, InitialBounds is returned unchanged.
			if (innerTransform == null)
				return bounds;
			else {
				Model.IDrawingObject drawingObject = Shape.GetInnerObjects()[index];
				// The matrix is cloned so that the Multiply below leaves the layout's own matrix
				// untouched.
				DXMatrix boundsTransform = innerTransform.Clone();
				Transform2D transform = Model.DrawingObjectExtensions.GetActualTransform2D(drawingObject.DrawingObject);
				// The bounds are truncated to integers here, so fractional positions are dropped
				// when building this matrix.
				DXMatrix srcTransform = ShapeRenderHelper.CreateShapeTransform(transform, new Rectangle((int)bounds.X, (int)bounds.Y, (int)bounds.Width, (int)bounds.Height), null);
				if (srcTransform != null) {
					if (srcTransform.IsInvertible)
						srcTransform.Invert();
					boundsTransform.Multiply(srcTransform, DXMatrixOrder.Prepend);
				}
				// Only the location is replaced, taken from the bounding rectangle under the
				// combined matrix. Width and height stay those of InitialBounds.
				bounds.Location = RectangleUtils.BoundingRectangle(bounds, boundsTransform).Location;
				return bounds;
			}
		}
		/// <summary>
		/// While the group is the current container, it reports itself as selected whatever the
		/// base check says.
		/// </summary>
		protected override bool IsSelected() {
			Model.SheetViewSelectionBase selection = Shape.DrawingObject.Sheet.Selection;
			if (selection.CurrentContainer == Shape)
				return true;
			return base.IsSelected();
		}
		/// <summary>
		/// This is true when the point is in the group's own selection area, or, while the group is
		/// the current container, on any selected inner drawing.
		/// </summary>
		protected override bool SelectionHitTest(Point logicalPoint) {
			if (base.SelectionHitTest(logicalPoint))
				return true;
			Model.SheetViewSelectionBase selection = Shape.DrawingObject.Sheet.Selection;
			if (selection.CurrentContainer != Shape)
				return false;
			GroupShapeLayoutInfo groupShapeLayoutInfo = GetGroupShapeLayoutInfo();
			return selection.SelectedDrawingIndexes.Exists(index => groupShapeLayoutInfo.InnerDrawingsOrder[index].SelectionHitTest(logicalPoint));
		}
	}
	#endregion
}
