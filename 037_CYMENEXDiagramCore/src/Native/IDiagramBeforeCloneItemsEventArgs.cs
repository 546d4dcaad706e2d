/*
 * Event data listing the diagram items about to be cloned.
 */
using System.Collections.Generic;

namespace CYMENEX.Diagram.Core.Native {
	public interface IDiagramBeforeCloneItemsEventArgs {
		IEnumerable<IDiagramItem> Items { get; }
	}
}
