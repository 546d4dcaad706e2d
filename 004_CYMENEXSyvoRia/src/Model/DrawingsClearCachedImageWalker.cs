/*
 * Clears cached images on group shapes only, recursing into each group's children so that nested
 * groups at every depth are cleared. Every other drawing type is left untouched, including
 * non-group children inside a group.
 */
using CYMENEX.Utils;

namespace CYMENEX.SyvoRia.Model {
    class DrawingsClearCachedImageWalker : IDrawingObjectVisitor {
        public void Visit(Picture picture) {
        }
        public void Visit(Chart chart) {
        }
        public void Visit(ModelShape shape) {
        }
        public void Visit(GroupShape groupShape) {
            groupShape.ClearCachedImage();
            groupShape.DrawingObjects.ForEach(drawingObject => drawingObject.Visit(this));
        }
        public void Visit(ConnectionShape connectionShape) {
        }
        public void Visit(FormControlBase formControl) {
        }
        public void Visit(SmartArtDiagram smartArt) {
        }
        public void Visit(SlicerFloatingObject slicerFloatingObject) {
        }
        public void Visit(TimelineFloatingObject timelineFloatingObject) {
        }
        public void Visit(ChartEx chartEx) {
        }

        public void Visit(SimpleTextBox simpleTextBox) {
        }
    }
}
