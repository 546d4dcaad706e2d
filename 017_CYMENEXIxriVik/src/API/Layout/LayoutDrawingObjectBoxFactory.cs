/*
 * Turns a layout drawing-object box into the matching API floating object by visiting the drawing
 * object its run holds. Create stores the box and parent in fields, calls Accept, and returns
 * whatever the chosen Visit method assigned to result. Pictures, embedded objects and charts
 * become LayoutFloatingPicture, and shapes whose box has its own document layout become
 * LayoutTextBox. Every other kind becomes LayoutShapeBox.
 */
namespace CYMENEX.IxriVik.API.Layout {
	internal class LayoutDrawingObjectBoxFactory : CYMENEX.IxriVik.Model.IDrawingObjectVisitor {
		LayoutFloatingObject result;
		CYMENEX.IxriVik.Layout.DrawingObjectBox box;
		LayoutElement parent;
		/// <summary>
		/// box, parent and result are instance state overwritten on each call, so one factory
		/// serves calls one at a time; concurrent calls on the same instance would mix their
		/// values.
		/// </summary>
		public LayoutFloatingObject Create(CYMENEX.IxriVik.Layout.DrawingObjectBox box, LayoutElement parent) {
			this.box = box;
			this.parent = parent;
			box.GetDrawingObjectRun().DrawingObject.Accept(this);
			return result;
		}
		void CYMENEX.IxriVik.Model.IDrawingObjectVisitor.Visit(CYMENEX.IxriVik.Model.ModelShape shape) {
			// A shape box with a non-null DocumentLayout becomes a text box; without one it
			// becomes a plain shape box.
			if (box.DocumentLayout != null)
				result = new LayoutTextBox(box, parent);
			else
				result = new LayoutShapeBox(box, parent);
		}
		void CYMENEX.IxriVik.Model.IDrawingObjectVisitor.Visit(CYMENEX.IxriVik.Model.ModelConnector connector) {
			result = new LayoutShapeBox(box, parent);
		}
		void CYMENEX.IxriVik.Model.IDrawingObjectVisitor.Visit(CYMENEX.IxriVik.Model.ModelCanvas canvas) {
			result = new LayoutShapeBox(box, parent);
		}
		void CYMENEX.IxriVik.Model.IDrawingObjectVisitor.Visit(CYMENEX.IxriVik.Model.ModelGraphicFrame frame) {
			result = new LayoutShapeBox(box, parent);
		}
		void CYMENEX.IxriVik.Model.IDrawingObjectVisitor.Visit(CYMENEX.IxriVik.Model.ModelGroup group) {
			result = new LayoutShapeBox(box, parent);
		}
		void CYMENEX.IxriVik.Model.IDrawingObjectVisitor.Visit(CYMENEX.IxriVik.Model.ModelLockedCanvas lockedCanvas) {
			result = new LayoutShapeBox(box, parent);
		}
		void CYMENEX.IxriVik.Model.IDrawingObjectVisitor.Visit(CYMENEX.IxriVik.Model.ModelPicture picture) {
			result = new LayoutFloatingPicture(box, parent);
		}
		void CYMENEX.IxriVik.Model.IDrawingObjectVisitor.Visit(CYMENEX.IxriVik.Model.EmbeddedObject embeddedObject) {
			result = new LayoutFloatingPicture(box, parent);
		}
		void CYMENEX.IxriVik.Model.IDrawingObjectVisitor.Visit(CYMENEX.IxriVik.Model.ModelWatermark watermark) {
			result = new LayoutShapeBox(box, parent);
		}
		void CYMENEX.IxriVik.Model.IDrawingObjectVisitor.Visit(CYMENEX.IxriVik.Model.ModelChart chart) {
			result = new LayoutFloatingPicture(box, parent);
		}
	}
}
