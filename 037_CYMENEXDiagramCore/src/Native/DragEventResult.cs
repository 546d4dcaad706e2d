/*
 * Drag result with a single member; Handled is its only value and equals zero.
 */
namespace CYMENEX.Diagram.Core.Native {
	public enum DragEventResult {
		Handled
	}
}
