/*
 * Six ways text can wrap around a paragraph frame; Auto is the default.
 */
namespace CYMENEX.IxriVik.Model {
	#region ParagraphFrameTextWrapType
	public enum ParagraphFrameTextWrapType {
		Auto,
		Around,
		None,
		NotBeside,
		Through,
		Tight
	}
	#endregion
}
