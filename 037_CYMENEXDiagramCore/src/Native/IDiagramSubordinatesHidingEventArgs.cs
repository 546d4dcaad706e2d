/*
 * Names an item and its subordinates, plus a RecreateSubordinatesCollection flag that handlers can
 * set.
 */
using System.Collections.Generic;

namespace CYMENEX.Diagram.Core.Native {
	public interface IDiagramSubordinatesHidingEventArgs {
		IDiagramItem Item { get; }
		IEnumerable<IDiagramItem> Subordinates { get; }
		bool RecreateSubordinatesCollection { get; set; }
	}
}
