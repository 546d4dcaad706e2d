/*
 * Finds the rectangle a run's drawing object actually renders into, for given layout bounds, by
 * visiting the object and building a painter layout for its kind. Calculate stores the bounds in a
 * field, dispatches through Accept, and returns whatever the matching Visit set. Because of that
 * shared state, one instance serves one calculation at a time. Graphic frames throw
 * NotSupportedException, which CalculateEffectExtent catches, leaving the effect extent unchanged.
 */
using System;
using System.Drawing;

namespace CYMENEX.IxriVik.Model {
	internal class RenderBoundsCalculator : IDrawingObjectVisitor {
		Rectangle result;
		Rectangle modelBounds;
		/// <summary>
		/// Returns the result from the previous call if the visited object's Visit does not assign
		/// it.
		/// </summary>
		public Rectangle Calculate(DrawingObjectContainerRun run, Rectangle bounds) {
			modelBounds = bounds;
			run.DrawingObject.Accept(this);
			return result;
		}
		#region IDrawingObjectVisitor Members
		void IDrawingObjectVisitor.Visit(ModelShape shape) {
			result = CalculateRenderBounds(shape, modelBounds);
		}
		void IDrawingObjectVisitor.Visit(ModelConnector connector) {
			result = CalculateRenderBounds(connector, modelBounds);
		}
		void IDrawingObjectVisitor.Visit(ModelCanvas canvas) {
			result = CalculateRenderBounds(canvas, modelBounds);
		}
		void IDrawingObjectVisitor.Visit(ModelGraphicFrame frame) {
			throw new NotSupportedException();
		}
		void IDrawingObjectVisitor.Visit(ModelGroup group) {
			result = CalculateRenderBounds(group, modelBounds);
		}
		void IDrawingObjectVisitor.Visit(ModelLockedCanvas lockedCanvas) {
			result = CalculateRenderBounds(lockedCanvas, modelBounds);
		}
		void IDrawingObjectVisitor.Visit(ModelPicture picture) {
			result = CalculateRenderBounds(picture, modelBounds);
		}
		void IDrawingObjectVisitor.Visit(EmbeddedObject embeddedObject) {
			result = CalculateRenderBounds(embeddedObject, modelBounds);
		}
		void IDrawingObjectVisitor.Visit(ModelWatermark watermark) {
			result = CalculateRenderBounds(watermark, modelBounds);
		}
		void IDrawingObjectVisitor.Visit(ModelChart chart) {
			result = CalculateRenderBounds(chart, modelBounds);
		}
		#endregion
		#region CalculateRenderBounds
		/// <summary>
		/// Pictures are laid out without fill.
		/// </summary>
		static Rectangle CalculateRenderBounds(ModelPicture picture, Rectangle modelBounds) {
			using (var layout = Painters.RichEditShapesPainter.CreateLayoutWithoutFill(picture, modelBounds))
				return layout.GetBounds();
		}
		/// <summary>
		/// Shapes are laid out with both optional painter arguments null; the bounds are read
		/// before the layout is disposed.
		/// </summary>
		static Rectangle CalculateRenderBounds(ModelShapeBase shape, Rectangle modelBounds) {
			using (var layout = Painters.RichEditShapesPainter.CreateLayout(shape, modelBounds, null, null))
				return layout.GetBounds();
		}
		static Rectangle CalculateRenderBounds(ModelWatermark watermark, Rectangle modelBounds) {
			using (var layout = Painters.RichEditShapesPainter.CreateLayout(watermark, modelBounds, null))
				return layout.GetBounds();
		}
		/// <summary>
		/// Groups and canvases use the group painter with the flag set to false.
		/// </summary>
		static Rectangle CalculateRenderBounds(ModelGroupBase group, Rectangle modelBounds) {
			using (var layout = Painters.RichEditGroupShapesPainter.CreateLayout(group, modelBounds, null, false))
				return layout.GetBounds();
		}
		static Rectangle CalculateRenderBounds(ModelCanvas canvas, Rectangle modelBounds) {
			using (var layout = Painters.RichEditGroupShapesPainter.CreateLayout(canvas, modelBounds, null, false))
				return layout.GetBounds();
		}
		#endregion
	}
}
