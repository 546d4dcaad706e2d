/*
 * Imports an ordinary binary shape as a ModelShape. The shape is created with its child-anchor
 * transform, receives all of DocShapeBase's setup, and then gets shape-specific protection locks.
 */
using CYMENEX.Office.Drawing;
using CYMENEX.Office.Import.Binary;
using CYMENEX.Office.Utils;
using CYMENEX.IxriVik.Model;
namespace CYMENEX.IxriVik.Import.Doc {
	public class DocShape : DocShapeBase<ModelShape> {
		public DocShape(DocObjectInfo objectInfo, DocPropertyContainer propertyContainer, DocDrawingObjectSource docDrawingObjectDataSource, bool isShapeField)
			: base(objectInfo, propertyContainer, docDrawingObjectDataSource, isShapeField) {
		}
		public override DrawingObjectType DrawingObjectType { get { return DrawingObjectType.Shape; } }
		protected override ModelShape PrepareDrawingObject(PieceTable pieceTable, DocContentBuilder contentBuilder) {
			ModelShape drawingObject = new ModelShape(pieceTable);
			SetupChildAnchor(drawingObject.ShapeProperties.Transform2D);
			return drawingObject;
		}
		public override void SetUpDrawingObject(ModelShape drawingObject, DocumentModel documentModel) {
			base.SetUpDrawingObject(drawingObject, documentModel);
			// Runs after the base setup, using the same OfficeArtProperties to set the shape
			// locks.
			BinaryDrawingImportHelper.SetupShapeProtectionProperties(drawingObject.DrawingShapeProperties.Locks, this.OfficeArtProperties);
		}
	}
}
