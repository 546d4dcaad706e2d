/*
 * Turns an imported group container into a ModelGroup. Preparation sets the group's outer
 * transform from the child anchor, maps the stored group coordinate system onto the inner child
 * transform, and then builds the child items. Set-up adds the black-and-white mode after the base
 * properties. Rotation and size synchronization act on the group's outer Transform2D.
 */
using CYMENEX.IxriVik.Model;
using CYMENEX.Office.Import.Binary;

namespace CYMENEX.IxriVik.Import.Doc {
	#region DocGroup
	public class DocGroup : DocContainerDrawingObject<ModelGroup> {
		public DocGroup(DocObjectInfo objectInfo, DocPropertyContainer propertyContainer, BlipsWithProperties blipsWithProperties, DocDrawingObjectSource source, bool isShapeField) : base(objectInfo, propertyContainer, blipsWithProperties, source, isShapeField) {
		}
		#region Overrides of DocDrawingObject<ModelGroup>
		public override DrawingObjectType DrawingObjectType { get { return DrawingObjectType.Group; } }
		protected override ModelGroup PrepareDrawingObject(PieceTable pieceTable, DocContentBuilder contentBuilder) {
			ModelGroup modelPicture = new ModelGroup(pieceTable);
			// Transform2D places the group in its parent, while ChildTransform2D on the next line
			// defines the coordinate space its children use.
			SetupChildAnchor(modelPicture.GroupShapeProperties.Transform2D);
			BinaryDrawingImportHelper.SetupGroupCoordinateSystem(modelPicture.GroupShapeProperties.ChildTransform2D, ShapeGroupCoordinateSystem);
			CreateContainerItems(pieceTable, modelPicture, contentBuilder);
			return modelPicture;
		}
		public override void SetUpDrawingObject(ModelGroup drawingObject, DocumentModel documentModel) {
			base.SetUpDrawingObject(drawingObject, documentModel);
			// Runs after the base set-up, so this value is applied on top of whatever the base
			// call set.
			drawingObject.GroupShapeProperties.BlackAndWhiteMode = BinaryDrawingImportHelper.GetBlackAndWhiteMode(OfficeArtProperties);
		}
		public override void RotateAndSynchronizeContainerSize(DrawingObjectContainerProperties containerProperties, ModelGroup drawingObject) {
			RotateAndSynchronizeContainerSizeCore(containerProperties, drawingObject.GroupShapeProperties.Transform2D);
		}
		#endregion
	}
	#endregion
}
