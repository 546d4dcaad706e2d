/*
 * Drops rendered state across a drawing tree: pictures, shapes and connection shapes lose their
 * cached image, both chart kinds are invalidated, and groups clear their own image and recurse
 * into their children. Form controls, SmartArt, slicers, timelines and text boxes are left
 * unchanged.
 */
namespace CYMENEX.SyvoRia.Model {
    class DrawingsInvalidateWalker : IDrawingObjectVisitor {
        public void Visit(Picture picture) {
            picture.ClearCachedImage();
        }
        public void Visit(Chart chart) {
            chart.Invalidate();
        }
        public void Visit(ModelShape shape) {
            shape.ClearCachedImage();
        }
        public void Visit(GroupShape groupShape) {
            groupShape.ClearCachedImage();
            groupShape.DrawingObjects.ForEach(drawingObject => drawingObject.Visit(this));
        }
        public void Visit(ConnectionShape connectionShape) {
            connectionShape.ClearCachedImage();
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
            chartEx.Invalidate();
        }

        public void Visit(SimpleTextBox simpleTextBox) {
        }
    }
}
