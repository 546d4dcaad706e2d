/*
 * Detaches the start side of a connector, chosen by StartConnect returning true.
 */
namespace CYMENEX.SyvoRia.Model.History {
	public class ConnectionShapeStartDisconnectHistoryItem : ConnectionShapeDisconnectHistoryItem {
		public ConnectionShapeStartDisconnectHistoryItem(ConnectionShapeContainer container)
			: base(container) {
		}
		protected override bool StartConnect { get { return true; } }
	}
}
