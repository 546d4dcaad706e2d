/*
 * Attaches one end of a connector shape to a connection site on another drawing in the worksheet.
 * The command stores the connector, the target drawing's index in the worksheet's drawing
 * collection, the site id and which end to attach, then on execution resolves the drawing's id and
 * passes it to the connector.
 */
using CYMENEX.Utils;
namespace CYMENEX.SyvoRia.Model {
	#region ConnectShapeCommand
	public class ConnectShapeCommand : SpreadsheetModelCommand {
		readonly ConnectionShape connectionShape;
		readonly int connectedShapeDrawingIndex;
		readonly int connectedShapeConnectionSiteId;
		readonly bool startConnection;
		public ConnectShapeCommand(Worksheet worksheet, ConnectionShape connectionShape, int connectedShapeDrawingIndex, int connectedShapeConnectionSiteId, bool startConnection) : base(worksheet) {
			Guard.ArgumentNotNull(connectionShape, "connectionShape");
			// Index and site id must be zero or greater; zero is accepted.
			Guard.ArgumentNonNegative(connectedShapeDrawingIndex, "connectedShapeDrawingIndex");
			Guard.ArgumentNonNegative(connectedShapeConnectionSiteId, "connectedShapeConnectionSiteId");
			this.connectionShape = connectionShape;
			this.connectedShapeDrawingIndex = connectedShapeDrawingIndex;
			this.connectedShapeConnectionSiteId = connectedShapeConnectionSiteId;
			this.startConnection = startConnection;
		}
		protected internal override void ExecuteCore() {
			// The index selects the drawing from the worksheet's DrawingObjects, but the connector
			// is linked through that drawing's own Properties.Id, not through the index.
			IDrawingObject drawingObj = Worksheet.DrawingObjects[connectedShapeDrawingIndex];
			int cxnId = drawingObj.DrawingObject.Properties.Id;
			// True attaches the connector's start; false attaches its end. Each branch records the
			// link first and then registers that same end.
			if (startConnection) {
				connectionShape.StartConnect(cxnId, connectedShapeConnectionSiteId);
				connectionShape.RegisterStartConnection();
			} else {
				connectionShape.EndConnect(cxnId, connectedShapeConnectionSiteId);
				connectionShape.RegisterEndConnection();
			}
		}
	}
	#endregion
}
