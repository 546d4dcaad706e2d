/*
 * Raises item moving, returns Proceed or Cancel, and may change allow through the ref parameter.
 */
using System.Collections.Generic;

namespace CYMENEX.Diagram.Core.Native {
	public delegate CancelEventResult RaiseItemsMoving(IDiagramControl diagram, IEnumerable<MovingItemCore> items, ref bool allow);
}
