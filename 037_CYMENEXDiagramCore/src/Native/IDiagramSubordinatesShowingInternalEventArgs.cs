/*
 * Mirrors the hiding args: an item, its subordinates, and a RecreateSubordinatesCollection flag
 * that handlers can set.
 */
using System.Collections.Generic;

namespace CYMENEX.Diagram.Core.Native {
	public interface IDiagramSubordinatesShowingInternalEventArgs {
		IDiagramItem Item { get; }
		IEnumerable<IDiagramItem> Subordinates { get; }
		bool RecreateSubordinatesCollection { get; set; }
	}
}
