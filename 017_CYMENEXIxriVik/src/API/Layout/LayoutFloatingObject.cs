/*
 * Wraps a laid-out drawing object box for the public layout API and gives its outline and content
 * bounds, rotation angle and rotated corner points. It also links the object back to its anchor
 * box and its document shape. The containing run and the anchor box are found on first access and
 * kept in fields, so later reads reuse them once a non-null value has been found. Corner points
 * come from rotating a rectangle about the center of Bounds by the angle read from the drawing
 * object's 2D transform. Looking up the shape enters the page's header or footer sub-document when
 * the object does not belong to the main piece table.
 */
namespace CYMENEX.IxriVik.API.Layout {
    using System.Drawing;
    using CYMENEX.Drawing;
    using CYMENEX.Office.Drawing;
    using CYMENEX.Office.Utils;
    using CYMENEX.Utils;
    using CYMENEX.IxriVik.API.Native;
    using CYMENEX.IxriVik.API.Native.Implementation;
    using CYMENEX.IxriVik.Layout;
    using CYMENEX.IxriVik.Model;
    #region LayoutFloatingObject
    public abstract class LayoutFloatingObject : LayoutElementBase {
        /// <summary>
        /// The transform's rotation is divided by this to give degrees; for example, a stored
        /// rotation of 5400000 yields 90.
        /// </summary>
        const int UnitsPerDegree = 60000;
        readonly DrawingObjectBox floatingObject;
        DrawingObjectContainerRun drawingObjectRun;
        FloatingObjectAnchorBox anchorBox;
        internal LayoutFloatingObject(DrawingObjectBox floatingObject, LayoutElement parent)
            : base(parent) {
            this.floatingObject = floatingObject;
        }
        public FloatingObjectAnchorBox AnchorBox {
            get {
                // Takes the log position at the start of the drawing object's run in its piece
                // table, then asks the layout for the FloatingObjectAnchorBox at that position on
                // the page that contains this object. A null result is not cached, so the lookup
                // runs again on the next read.
                if (anchorBox == null) {
                    DocumentModelPosition pos = DocumentModelPosition.FromRunStart(ModelFloatingObject.PieceTable, DrawingObjectRun.GetRunIndex());
                    int logPosition = ((IConvertToInt<DocumentLogPosition>)pos.LogPosition).ToInt();
                    LayoutPage page = this.GetParentByType<LayoutPage>();
                    this.anchorBox = DocumentLayout.GetElementFromPage<FloatingObjectAnchorBox>(logPosition, ModelFloatingObject.PieceTable, page);
                }
                return anchorBox;
            }
        }
        internal DrawingObjectBox ModelFloatingObject { get { return floatingObject; } }
        internal DrawingObjectContainerRun DrawingObjectRun {
            get {
                // Fetched from the model box on first use and reused afterwards, as long as it is
                // non-null.
                if (drawingObjectRun == null)
                    drawingObjectRun = ModelFloatingObject.GetDrawingObjectRun();
                return drawingObjectRun;
            }
        }
        public Rectangle ContentBounds { get { return ModelFloatingObject.ContentBounds; } }
        public float RotationAngle {
            get {
                Transform2D transform2D = new DrawingObjectPropertiesAccessor(DrawingObjectRun.DrawingObject).Transform2D;
                // With no 2D transform on the drawing object, the angle is reported as 0.
                if (transform2D != null)
                    return transform2D.Rotation / (float)UnitsPerDegree;
                return 0.0f;
            }
        }
        /// <summary>
        /// Bounds uses the outline rectangle and ContentBounds uses the content rectangle, so
        /// GetCoordinates and GetContentCoordinates differ only in which rectangle they rotate.
        /// </summary>
        protected override Rectangle GetBounds() {
            return ModelFloatingObject.OutlineBounds;
        }
        public Shape GetDocumentShape() {
            LayoutPage page = this.GetParentByType<LayoutPage>();
            // Objects in the main piece table are searched for directly in the page's main
            // document. Otherwise the page's header or footer is opened with
            // BeginUpdateHeaderFooter, and the shape is read before the matching
            // EndUpdateHeaderFooter call against the main document.
            if (ModelFloatingObject.PieceTable.IsMain)
                return GetDocumentShape((NativeSubDocument)page.MainDocument);
            else {
                SubDocument subDocument = ModelFloatingObject.PieceTable.IsHeader ? DocumentLayout.BeginUpdateHeaderFooter(page.Header) : DocumentLayout.BeginUpdateHeaderFooter(page.Footer);
                Shape shape = GetDocumentShape((NativeSubDocument)subDocument);
                if (ModelFloatingObject.PieceTable.IsHeader)
                    DocumentLayout.EndUpdateHeaderFooter((NativeSubDocument)subDocument, page.MainDocument);
                else
                    DocumentLayout.EndUpdateHeaderFooter((NativeSubDocument)subDocument, page.MainDocument);
                return shape;
            }
        }
        /// <summary>
        /// Builds a one-position range at the object's first position in its piece table and
        /// returns the first shape that the document's shape collection reports inside that range.
        /// </summary>
        Shape GetDocumentShape(NativeSubDocument document) {
            DocumentModelPosition pos = ModelFloatingObject.GetFirstPosition(ModelFloatingObject.PieceTable);
            DocumentRange range = document.CreateRange(pos.LogPosition, 1);
            ReadOnlyShapeCollection shapes = (ReadOnlyShapeCollection)document.Shapes;
            ReadOnlyShapeCollection rangeShapes = shapes.Get(range);
            return rangeShapes[0];
        }
        public Point[] GetCoordinates() { return GetCoordinatesCore(Bounds); }
        public Point[] GetContentCoordinates() { return GetCoordinatesCore(ContentBounds); }
        /// <summary>
        /// Corners are listed as top-left, top-right, bottom-right, bottom-left. They are rotated
        /// in float precision and then cast to int, which truncates toward zero: 10.7 becomes 10
        /// and -3.4 becomes -3.
        /// </summary>
        Point[] GetCoordinatesCore(Rectangle bounds) {
            DXMatrix matrix = GetRotationMatrix();
            PointF[] points = {
                bounds.Location,
                new Point(bounds.Right, bounds.Top),
                new Point(bounds.Right, bounds.Bottom),
                new Point(bounds.Left, bounds.Bottom)
            };
            matrix.TransformPoints(points);
            return new Point[] { new Point((int)points[0].X, (int)points[0].Y), new Point((int)points[1].X, (int)points[1].Y), new Point((int)points[2].X, (int)points[2].Y), new Point((int)points[3].X, (int)points[3].Y) };
        }
        public virtual DXMatrix GetRotationMatrix() {
            DXMatrix matrix = new DXMatrix();
            // The pivot is the center of Bounds even when ContentBounds is rotated, so content
            // corners turn about the outline's center. Being virtual, derived types can supply a
            // different transform.
            matrix.RotateAt(RotationAngle, RectangleUtils.CenterPoint(Bounds), DXMatrixOrder.Prepend);
            return matrix;
        }
    }
    #endregion
}
