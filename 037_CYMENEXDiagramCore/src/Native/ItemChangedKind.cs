/*
 * Kinds of item change: bounds, added, removed, z-order, interaction, selection commands,
 * visibility.
 */
namespace CYMENEX.Diagram.Core.Native {
	public enum ItemChangedKind {
		Bounds,
		Added,
		Removed,
		ZOrderChanged,
		Interaction,
		SelectionCommands,
		IsVisibleChanged
	}
}
