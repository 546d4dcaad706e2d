/*
 * Gives the diagram, the connector, its point type and the hovered item, with read-only point
 * states and a border state that handlers can set.
 */
using System.Collections.ObjectModel;
using System.Windows;

namespace CYMENEX.Diagram.Core.Native {
	public interface IDiagramQueryConnectionPointsInternalEventArgs {
		IDiagramControl Diagram { get; }
		IDiagramConnector Connector { get; }
		ConnectorPointType ConnectorPointType { get; }
		IDiagramItem HoveredItem { get; }
		ReadOnlyCollection<ConnectionPoint> ItemConnectionPointStates { get; }
		ConnectionElementState ItemConnectionBorderState { get; set; }
	}

}
