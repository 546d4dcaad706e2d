/*
 * Adjusts a shape's text rectangle when its body properties ask for upright text and leaves it
 * unchanged otherwise, including when there are no body properties.
 */
using System.Drawing;
using CYMENEX.IxriVik.Model;
using CYMENEX.Office.Drawing;

namespace CYMENEX.IxriVik.Internal {
    public static class ShapeBoundsHelper {
        public static Rectangle CorrectBoundsForUprightText(IDrawingObject drawingObject, Rectangle sourceRectangle) {
            DrawingObjectPropertiesAccessor accessor = new DrawingObjectPropertiesAccessor(drawingObject);
            if (accessor.BodyProperties == null || !accessor.BodyProperties.UprightText)
                return sourceRectangle;
            // The rotation is converted from model units to degrees before the correction.
            RectangleF correctT = ShapeRenderHelper.CorrectTextRectangleForUprightText(sourceRectangle, (float)drawingObject.PieceTable.DocumentModel.UnitConverter.ModelUnitsToDegree(drawingObject.RotationAngle));
            // The location is rounded to the nearest point, but ToSize truncates, so a width of
            // 10.7 becomes 10.
            return new Rectangle(Point.Round(correctT.Location), correctT.Size.ToSize());
        }
    }
}
