/*
 * A concrete floating object for drawing shapes that reports the DrawingObject layout type and
 * sends visitors to VisitDrawingObject, inheriting everything else from LayoutFloatingObject.
 */
namespace CYMENEX.IxriVik.API.Layout {
    using CYMENEX.IxriVik.Layout;
    #region LayoutShapeBox
    public class LayoutShapeBox : LayoutFloatingObject {
        internal LayoutShapeBox(DrawingObjectBox drawingObjectBox, LayoutElement parent)
            : base(drawingObjectBox, parent) {
        }
        public override LayoutType Type { get { return LayoutType.DrawingObject; } }
        public override void Accept(LayoutVisitor visitor) { visitor.VisitDrawingObject(this); }
    }
    #endregion
}
