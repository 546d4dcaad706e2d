/*
 * Detaches the end side of a connector, chosen by StartConnect returning false.
 */
namespace CYMENEX.SyvoRia.Model.History {
	public class ConnectionShapeEndDisconnectHistoryItem : ConnectionShapeDisconnectHistoryItem {
		public ConnectionShapeEndDisconnectHistoryItem(ConnectionShapeContainer container)
			: base(container) {
		}
		protected override bool StartConnect { get { return false; } }
	}
}
