/*
 * Describes a change to a connector end: the old and new item, the point index and position, and
 * the ConnectorPointType involved.
 */
using System.Windows;

namespace CYMENEX.Diagram.Core.Native {
	public interface IDiagramConnectionChangedInternalEventArgs {
		IDiagramConnector Connector { get; }
		IDiagramItem OldItem { get; }
		IDiagramItem NewItem { get; }
		int OldIndex { get; }
		int NewIndex { get; }
		Point OldPoint { get; }
		Point NewPoint { get; }
		ConnectorPointType ConnectorPointType { get; }
	}
}
