/*
 * Drag outcome: Proceed is zero and so the default value; Handled is the other.
 */
namespace CYMENEX.Diagram.Core.Native {
	public enum DragHandledEventResult {
		Proceed,
		Handled
	}
}
