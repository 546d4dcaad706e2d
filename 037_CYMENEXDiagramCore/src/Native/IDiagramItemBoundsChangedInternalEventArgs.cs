/*
 * Before-and-after snapshot of an item's placement: its parent, its index in that parent,
 * position, size and angle.
 */
using System.Windows;

namespace CYMENEX.Diagram.Core.Native {
	public interface IDiagramItemBoundsChangedInternalEventArgs {
		IDiagramItem Item { get; }
		IDiagramItem OldParent { get; }
		int OldIndex { get; }
		Point OldPosition { get; }
		Size OldSize { get; }
		double OldAngle { get; }
		IDiagramItem NewParent { get; }
		int NewIndex { get; }
		Point NewPosition { get; }
		Size NewSize { get; }
		double NewAngle { get; }
	}
}
