/*
 * Base for detaching a connector end, which it does by requesting drawing id 0 and site -1.
 */
namespace CYMENEX.SyvoRia.Model.History {
	public abstract class ConnectionShapeDisconnectHistoryItem : ConnectionShapeHistoryItemBase {
		protected ConnectionShapeDisconnectHistoryItem(ConnectionShapeContainer container)
			: base(container, 0, -1) {
		}
	}
}
