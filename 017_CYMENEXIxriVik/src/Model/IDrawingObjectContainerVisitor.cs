/*
 * Declares a visitor over embedded-object runs, drawing-object runs, groups, canvases, locked
 * canvases and import info.
 */
namespace CYMENEX.IxriVik.Model {
	#region IDrawingObjectContainerVisitor
	public interface IDrawingObjectContainerVisitor {
		void Visit(EmbeddedObjectRun embeddedObjectRun);
		void Visit(DrawingObjectRun drawingObjectRun);
		void Visit(ModelGroup group);
		void Visit(ModelCanvas canvas);
		void Visit(ModelLockedCanvas lockedCanvas);
		void Visit(DrawingObjectRunImportInfo importInfo);
	}
	#endregion
}
