/*
 * Imports a floating OLE object as a picture shape and, where it can, backs it with embedded
 * object content. PrepareDrawingObject looks up the text box objects for this shape's identifier;
 * if the first one is a DocInlineOleObject, its Id, Type, Locked and IsActiveX are used to read
 * the embedded content through the file reader and wrap it in an EmbeddedObject. In all other
 * cases it falls back to the plain picture path of DocPicture. Set-up also names the shape after
 * its identifier.
 */
using CYMENEX.Office;
using CYMENEX.IxriVik.Internal;
using CYMENEX.IxriVik.Model;
using CYMENEX.IxriVik.Export.Doc;
using CYMENEX.Office.Export.Binary;
using CYMENEX.Office.Import.Binary;
using CYMENEX.Office.Model;
using CYMENEX.Office.Utils;

namespace CYMENEX.IxriVik.Import.Doc {
	#region DocOleObject
	public class DocOleObject : DocPicture {
		public DocOleObject(DocObjectInfo objectInfo, DocPropertyContainer propertyContainer, DocDrawingObjectSource source) : base(objectInfo, propertyContainer, source, false) {
		}
		public override DocObjectType DocObjectType { get { return DocObjectType.OleObject; } }
		public string Id { get; set; }
		public override void SetUpDrawingObject(ModelPicture drawingObject, DocumentModel documentModel) {
			base.SetUpDrawingObject(drawingObject, documentModel);
			// With a drawing Id of 1025 the name becomes "_x0000_s1025".
			drawingObject.NonVisualDrawingProperties.Name = string.Format("_x0000_s{0}", drawingObject.NonVisualDrawingProperties.Id);
		}
		protected override ModelPicture PrepareDrawingObject(PieceTable pieceTable, DocContentBuilder contentBuilder) {
			int shapeId = OfficeArtShapeRecord.ShapeIdentifier;
			DocObjectCollection docObjectCollection = contentBuilder.Iterator.FloatingObjectsIterator.GetTextBoxObjects(shapeId, pieceTable.IsMain);
			// Only the first returned object is examined; any further entries are ignored.
			if (docObjectCollection.Count > 0) {
				DocInlineOleObject docInlineOleObject = docObjectCollection[0] as DocInlineOleObject;
				if (docInlineOleObject != null) {
					IEmbeddedObjectContent content = BinaryObjectImportHelper.CreateEmbeddedObjectContent(contentBuilder.FileReader, docInlineOleObject.Id, docInlineOleObject.Type, docInlineOleObject.Locked, docInlineOleObject.IsActiveX);
					EmbeddedObject embeddedObject = new EmbeddedObject(pieceTable, content);
					// EmbeddedObject passes through the same core path as an ordinary picture, so
					// it also gets the image, the child anchor and image cache registration.
					return PrepareDrawingObjectCore(embeddedObject);
				}
			}
			return base.PrepareDrawingObject(pieceTable, contentBuilder);
		}
		protected override void AcceptCore(IDocObjectVisitor visitor) {
			visitor.Visit(this);
		}
	}
	#endregion
}
