/*
 * Imports a binary drawing connector. PrepareDrawingObject creates a ModelConnector whose
 * transform comes from the child anchor. After the shared shape setup, SetUpDrawingObject links
 * each end of the connector to a shape connection site taken from the optional connection rule.
 */
using CYMENEX.IxriVik.Model;
using CYMENEX.Office.Drawing;
using CYMENEX.IxriVik.Internal;
using CYMENEX.Office.Utils;
namespace CYMENEX.IxriVik.Import.Doc {
	public class DocConnector : DocShapeBase<ModelConnector> {
		readonly OfficeArtFConnectionRule connectionRule;
		public DocConnector(DocObjectInfo objectInfo, DocPropertyContainer propertyContainer, DocDrawingObjectSource docDrawingObjectDataSource, OfficeArtFConnectionRule connectionRule, bool isShapeField)
			: base(objectInfo, propertyContainer, docDrawingObjectDataSource, isShapeField) {
			this.connectionRule = connectionRule;
		}
		public override DrawingObjectType DrawingObjectType { get { return DrawingObjectType.Connector; } }
		protected override ModelConnector PrepareDrawingObject(PieceTable pieceTable, DocContentBuilder contentBuilder) {
			ModelConnector drawingObject = new ModelConnector(pieceTable);
			SetupChildAnchor(drawingObject.ShapeProperties.Transform2D);
			return drawingObject;
		}
		public override void SetUpDrawingObject(ModelConnector drawingObject, DocumentModel documentModel) {
			base.SetUpDrawingObject(drawingObject, documentModel);
			if (connectionRule != null) {
				// Each end is checked on its own, and a site id of -1 or lower leaves that end
				// unconnected. For example, StartShapeConnectionSiteId 2 gives Start =
				// Connection(StartShapeId, 2), while -1 leaves Start untouched.
				if (connectionRule.StartShapeConnectionSiteId > -1)
					drawingObject.NonVisualConnectorProperties.Start = new Connection(connectionRule.StartShapeId, connectionRule.StartShapeConnectionSiteId);
				if (connectionRule.EndShapeConnectionSiteId > -1)
					drawingObject.NonVisualConnectorProperties.End = new Connection(connectionRule.EndShapeId, connectionRule.EndShapeConnectionSiteId);
			}
		}
	}
}
