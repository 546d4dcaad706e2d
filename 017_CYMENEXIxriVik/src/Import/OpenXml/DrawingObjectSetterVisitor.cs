/*
 * Places one drawing object into whichever container accepts the visitor. A run or import info
 * takes it as its drawing object, while a group, canvas or locked canvas adds it as an item. The
 * shape and VML group destinations use it to attach newly built shapes.
 */
using CYMENEX.IxriVik.Model;
namespace CYMENEX.IxriVik.Import.OpenXml {
	internal class DrawingObjectSetterVisitor : DrawingObjectContainerVisitorBase {
		readonly IDrawingObject drawingObject;
		public DrawingObjectSetterVisitor(IDrawingObject drawingObject) {
			this.drawingObject = drawingObject;
		}
		public override void Visit(DrawingObjectRun drawingObjectRun) {
			drawingObjectRun.SetDrawingObject(drawingObject);
		}
		public override void Visit(ModelGroup group) {
			group.AddItem(drawingObject);
		}
		public override void Visit(ModelCanvas canvas) {
			canvas.AddItem(drawingObject);
		}
		public override void Visit(ModelLockedCanvas lockedCanvas) {
			lockedCanvas.AddItem(drawingObject);
		}
		public override void Visit(DrawingObjectRunImportInfo importInfo) {
			importInfo.DrawingObject = drawingObject;
		}
	}
}
