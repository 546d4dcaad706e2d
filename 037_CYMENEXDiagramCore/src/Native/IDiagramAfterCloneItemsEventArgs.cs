/*
 * Event data carrying the diagram items of a finished clone operation.
 */
using System.Collections.Generic;

namespace CYMENEX.Diagram.Core.Native {
	public interface IDiagramAfterCloneItemsEventArgs {
		IEnumerable<IDiagramItem> Items { get; }
	}
}
