/*
 * Connects the start side of a connector. StartConnect returns true, which routes the shared base
 * to the start connection and site id.
 */
namespace CYMENEX.SyvoRia.Model.History {
	public class ConnectionShapeStartConnectHistoryItem : ConnectionShapeConnectHistoryItem {
		public ConnectionShapeStartConnectHistoryItem(ConnectionShapeContainer container, int newDrawingObjectId,
															int newConnectionSiteId) : base(container, newDrawingObjectId, newConnectionSiteId) {
		}
		protected override bool StartConnect { get { return true; } }
	}
}
