/*
 * Event data naming the connector whose relations were restored.
 */
using System.Windows;

namespace CYMENEX.Diagram.Core.Native {
	public interface IDiagramConnectorRelationsRestoredEventArgs {
		IDiagramConnector Connector { get; }
	}
}
