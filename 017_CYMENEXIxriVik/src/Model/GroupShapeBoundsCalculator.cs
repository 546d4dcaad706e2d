/*
 * Computes the layout rectangle of a child drawing object inside a group. The child's offset is
 * first made relative to the group's child-transform origin. The rectangle is then scaled by the
 * parent's child scale factors, which come from the group's current size in model units. Finally
 * it is converted to layout units, rounded, and offset by the group's top-left corner in layout
 * units.
 */
using System;
using System.Drawing;

using CYMENEX.Office.Drawing;
using CYMENEX.Office.Model;
using CYMENEX.Office.Utils;

namespace CYMENEX.IxriVik.Model {
	public class GroupShapeBoundsCalculator {
		public Rectangle GetBounds(IDrawingObject drawingObject, ModelGroupBase parent, Rectangle bounds) {
			DocumentModelUnitToLayoutUnitConverter converter = parent.PieceTable.DocumentModel.ToDocumentLayoutUnitConverter;
			// The scale methods are given model-unit sizes, so the layout-unit bounds width and
			// height are converted back to model units first.
			int boundsWidth = converter.ToModelUnits(bounds.Width);
			int boundsHeight = converter.ToModelUnits(bounds.Height);
			float xScale = parent.CalculateChildScaleX(boundsWidth);
			float yScale = parent.CalculateChildScaleY(boundsHeight);
			RectangleF boundsChild = new RectangleF(GetChildX(drawingObject, parent), GetChildY(drawingObject, parent), GetChildWidth(drawingObject), GetChildHeight(drawingObject));
			// When NeedToSwap is set, the rectangle passes through SwapWidthAndHeight before
			// scaling and again after it. As a result, the horizontal scale is applied to the
			// extent that sits in the width slot during scaling.
			bool needToSwap = drawingObject.NeedToSwap;
			if (needToSwap)
				boundsChild = RectangleUtils.SwapWidthAndHeight(boundsChild);
			// Position and size are both scaled; for example, xScale 0.5 turns a child X of 400
			// and width 200 into 200 and 100, still in model units.
			boundsChild = new RectangleF(boundsChild.X * xScale, boundsChild.Y * yScale, boundsChild.Width * xScale, boundsChild.Height * yScale);
			if (needToSwap)
				boundsChild = RectangleUtils.SwapWidthAndHeight(boundsChild);
			int x = bounds.Left + (int)Math.Round(converter.ToLayoutUnits(boundsChild.X));
			int y = bounds.Top + (int)Math.Round(converter.ToLayoutUnits(boundsChild.Y));
			int width = (int)Math.Round(converter.ToLayoutUnits(boundsChild.Width));
			int height = (int)Math.Round(converter.ToLayoutUnits(boundsChild.Height));
			Rectangle result = new Rectangle(x, y, width, height);
			return result;
		}
		float GetChildX(IDrawingObject drawingObject, ModelGroupBase parent) {
			// Offsets are relative to the group's child origin: child OffsetX 1500 with
			// ChildTransform2D.OffsetX 1000 gives 500 before scaling.
			return GetTransform2D(drawingObject).OffsetX - parent.GroupShapeProperties.ChildTransform2D.OffsetX;
		}
		float GetChildY(IDrawingObject drawingObject, ModelGroupBase parent) {
			return GetTransform2D(drawingObject).OffsetY - parent.GroupShapeProperties.ChildTransform2D.OffsetY;
		}
		float GetChildWidth(IDrawingObject drawingObject) {
			return GetTransform2D(drawingObject).Cx;
		}
		float GetChildHeight(IDrawingObject drawingObject) {
			return GetTransform2D(drawingObject).Cy;
		}
		Transform2D GetTransform2D(IDrawingObject drawingObject) {
			return new DrawingObjectPropertiesAccessor(drawingObject).Transform2D;
		}
	}
}
