/*
 * Reports the moving items with their stage and source; handlers can set the Allow and Cancel
 * flags.
 */
using System.Collections.Generic;

namespace CYMENEX.Diagram.Core.Native {
	public interface IDiagramItemsMovingInternalEventArgs {
		IEnumerable<MovingItemCore> Items { get; }
		DiagramActionStage Stage { get; }
		ItemsActionSource ActionSource { get; }
		bool Allow { get; set; }
		bool Cancel { get; set; }
	}
}
