/*
 * Whether the displayed text comes from existing text or from new text.
 */
namespace CYMENEX.IxriVik.Model {
	public enum TextToDisplaySource {
		ExistingText,
		NewText
	}
}
