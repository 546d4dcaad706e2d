/*
 * Event data naming the item being added and its parent item.
 */
using System.Windows;

namespace CYMENEX.Diagram.Core.Native {
	public interface IDiagramAddingNewItemEventArgs {
		IDiagramItem Item { get; }
		IDiagramItem Parent { get; }
	}
}
