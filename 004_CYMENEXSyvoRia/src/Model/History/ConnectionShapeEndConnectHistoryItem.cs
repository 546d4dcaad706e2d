/*
 * Connects the end side of a connector. StartConnect returns false, which makes the shared base
 * read and write the end connection fields.
 */
namespace CYMENEX.SyvoRia.Model.History {
	public class ConnectionShapeEndConnectHistoryItem : ConnectionShapeConnectHistoryItem {
		public ConnectionShapeEndConnectHistoryItem(ConnectionShapeContainer container, int newDrawingObjectId, int newConnectionSiteId) : base(container, newDrawingObjectId, newConnectionSiteId) {
		}
		protected override bool StartConnect { get { return false; } }
	}
}
