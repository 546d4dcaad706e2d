/*
 * A layout box for a drawing object that needs no extra hit-test or selection logic. It exposes
 * its drawing object and passes itself to the visitor's matching overload.
 */
using System.Drawing;
using CYMENEX.SyvoRia.Model;
using CYMENEX.Drawing;

namespace CYMENEX.SyvoRia.Layout {
	public class SimpleDrawingBox : DrawingBox {
		public SimpleDrawingBox(IDrawingObject drawing, Rectangle bounds, Rectangle clipBounds, DXMatrix backwardTransformMatrix)
			: base(drawing, bounds, clipBounds, backwardTransformMatrix) {
		}
		public SimpleDrawingBox(IDrawingObject drawing, Rectangle bounds, int drawingIndex, DXMatrix backwardTransformMatrix) : base(drawing, bounds, drawingIndex, backwardTransformMatrix) { }
		public IDrawingObject DrawingObject { get { return Drawing; } }
		public override void Visit(IDrawingBoxVisitor visitor) {
			visitor.Visit(this);
		}
	}
}
