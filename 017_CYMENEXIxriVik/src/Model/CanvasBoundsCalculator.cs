/*
 * Computes the layout rectangle of a drawing object on a canvas. The child's transform offset and
 * extent are converted from model units to layout units and rounded, and the offset is added to
 * the canvas bounds' top-left corner. Unlike the group calculator, it applies no scaling and
 * subtracts no child origin.
 */
using System;
using System.Drawing;

using CYMENEX.Office.Drawing;
using CYMENEX.Office.Model;

namespace CYMENEX.IxriVik.Model {
	public class CanvasBoundsCalculator {
		public Rectangle GetBounds(IDrawingObject drawingObject, PieceTable pieceTable, Rectangle bounds) {
			DocumentModelUnitToLayoutUnitConverter converter = pieceTable.DocumentModel.ToDocumentLayoutUnitConverter;
			RectangleF boundsChild = new RectangleF(GetChildX(drawingObject), GetChildY(drawingObject), GetChildWidth(drawingObject), GetChildHeight(drawingObject));
			// Example: bounds.Left 100 and a child OffsetX that converts to 12.6 layout units
			// gives x = 100 + 13 = 113.
			int x = bounds.Left + (int)Math.Round(converter.ToLayoutUnits(boundsChild.X));
			int y = bounds.Top + (int)Math.Round(converter.ToLayoutUnits(boundsChild.Y));
			int width = (int)Math.Round(converter.ToLayoutUnits(boundsChild.Width));
			int height = (int)Math.Round(converter.ToLayoutUnits(boundsChild.Height));
			Rectangle result = new Rectangle(x, y, width, height);
			return result;
		}
		float GetChildX(IDrawingObject drawingObject) {
			return GetTransform2D(drawingObject).OffsetX;
		}
		float GetChildY(IDrawingObject drawingObject) {
			return GetTransform2D(drawingObject).OffsetY;
		}
		float GetChildWidth(IDrawingObject drawingObject) {
			return GetTransform2D(drawingObject).Cx;
		}
		float GetChildHeight(IDrawingObject drawingObject) {
			return GetTransform2D(drawingObject).Cy;
		}
		Transform2D GetTransform2D(IDrawingObject drawingObject) {
			// A new accessor is created on every call, so one GetBounds call builds four
			// accessors.
			return new DrawingObjectPropertiesAccessor(drawingObject).Transform2D;
		}
	}
}
