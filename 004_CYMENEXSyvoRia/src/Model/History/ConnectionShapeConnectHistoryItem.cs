/*
 * Base for items that attach one connector end to a site on a drawing object. The drawing id must
 * be positive and the site id non-negative, and ProcessConnector runs after the shared connect
 * logic.
 */
using CYMENEX.Utils;

namespace CYMENEX.SyvoRia.Model.History {
	public abstract class ConnectionShapeConnectHistoryItem : ConnectionShapeHistoryItemBase {
		protected ConnectionShapeConnectHistoryItem(ConnectionShapeContainer container, int newDrawingObjectId, int newConnectionSiteId)
			: base(container, newDrawingObjectId, newConnectionSiteId) {
			Guard.ArgumentPositive(newDrawingObjectId, "newDrawingObjectId");
			Guard.ArgumentNonNegative(newConnectionSiteId, "newConnectionSiteId");
		}
		protected override void ExecuteCore() {
			base.ExecuteCore();
			Container.ProcessConnector();
		}
	}
}
