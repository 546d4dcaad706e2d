/*
 * A layout box for a single shape. It widens zero-thickness connection shapes so they can be hit,
 * and it gives the hit-test service its bounds with the current offset removed.
 */
using System.Drawing;

using CYMENEX.SyvoRia.Model;
using CYMENEX.Drawing;
using CYMENEX.Office.Layout;

namespace CYMENEX.SyvoRia.Layout {
	public class ShapeBox: ShapeBoxBase {
		public ShapeBox(ModelShapeBase shape, Rectangle bounds, Rectangle clipBounds, DXMatrix backwardTransformMatrix)	: base(shape, bounds, clipBounds, backwardTransformMatrix) {
		}
		public ShapeBox(ModelShapeBase shape, Rectangle bounds, int drawingIndex, DXMatrix backwardTransformMatrix) : base(shape, bounds, drawingIndex, backwardTransformMatrix) { }
		public ModelShapeBase Shape { get { return Drawing as ModelShapeBase; } }
		public override void Visit(IDrawingBoxVisitor visitor) {
			visitor.Visit(this);
		}
		/// <summary>
		/// Only connection shapes that are flat in exactly one direction are widened to 8 px,
		/// centered on the line. If 4 px converts to 10 units and 8 px to 20, a vertical connector
		/// at X 200 gets X 190 and width 20. A shape flat in both directions or in neither is
		/// unchanged.
		/// </summary>
		protected internal override Rectangle GetHitTestBounds() {
			Rectangle baseResult = base.GetHitTestBounds();
			if (!this.Shape.ShapeProperties.IsConnectionShape())
				return baseResult;
			DocumentLayoutUnitConverter converter = this.Shape.DocumentModel.LayoutUnitConverter;
			if (baseResult.Width == 0 && baseResult.Height != 0)
				return new Rectangle(baseResult.X - converter.PixelsToLayoutUnits(4), baseResult.Y, converter.PixelsToLayoutUnits(8), baseResult.Height);
			if (baseResult.Width != 0 && baseResult.Height == 0)
				return new Rectangle(baseResult.X, baseResult.Y - converter.PixelsToLayoutUnits(4), baseResult.Width, converter.PixelsToLayoutUnits(8));
			return baseResult;
		}
		/// <summary>
		/// Removing the offset matches the coordinates the hit-test service receives from the group
		/// shape box.
		/// </summary>
		protected internal override IShapeHitTestProcessor CreateHitTestProcessor(IShapeHitTestService service) {
			Rectangle bounds = this.Bounds;
			bounds.Offset(-this.CurrentOffsetX, -this.CurrentOffsetY);
			return service.CreateHitTestProcessor(this.Shape, bounds);
		}
	}
}
