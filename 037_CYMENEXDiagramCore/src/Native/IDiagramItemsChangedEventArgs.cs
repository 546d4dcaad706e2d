/*
 * Event data pairing a changed diagram item with the ItemsChangedAction applied to it.
 */
using System;

namespace CYMENEX.Diagram.Core.Native {
	public interface IDiagramItemsChangedEventArgs {
		IDiagramItem Item { get; }
		ItemsChangedAction Action { get; }
	}

}
