/*
 * Returned by RaiseItemsMoving handlers: proceed with the operation or cancel it.
 */
namespace CYMENEX.Diagram.Core.Native {
	public enum CancelEventResult {
		Proceed,
		Cancel
	}
}
