/*
 * Handler outcome: Proceed is zero and so the default; Handled is one.
 */
namespace CYMENEX.Diagram.Core.Native {
	public enum HandledEventResult {
		Proceed,
		Handled
	}
}
