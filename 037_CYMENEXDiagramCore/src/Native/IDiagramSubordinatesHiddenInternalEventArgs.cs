/*
 * Event data naming an item and the subordinates that were hidden.
 */
using System.Collections.Generic;

namespace CYMENEX.Diagram.Core.Native {
	public interface IDiagramSubordinatesHiddenInternalEventArgs {
		IDiagramItem Item { get; }
		IEnumerable<IDiagramItem> Subordinates { get; }
	}
}
