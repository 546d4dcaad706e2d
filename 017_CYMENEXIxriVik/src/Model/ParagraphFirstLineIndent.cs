/*
 * First-line indent kind: none, indented or hanging; None is 0 and the default.
 */
namespace CYMENEX.IxriVik.Model {
	#region ParagraphFirstLineIndent
	public enum ParagraphFirstLineIndent {
		None,
		Indented,
		Hanging,
	}
	#endregion
}
