/*
 * Carries the same fields as IDiagramConnectionChangedInternalEventArgs plus a settable Cancel
 * flag, so a handler can reject the change.
 */
using System.Windows;

namespace CYMENEX.Diagram.Core.Native {
	public interface IDiagramConnectionChangingInternalEventArgs {
		IDiagramConnector Connector { get; }
		IDiagramItem OldItem { get; }
		IDiagramItem NewItem { get; }
		int OldIndex { get; }
		int NewIndex { get; }
		Point OldPoint { get; }
		Point NewPoint { get; }
		ConnectorPointType ConnectorPointType { get; }
		bool Cancel { get; set; }
	}
}
