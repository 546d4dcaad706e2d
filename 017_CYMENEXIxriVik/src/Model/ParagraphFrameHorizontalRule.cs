/*
 * Frame rule kinds Auto, AtLeast and Exact, with Auto at 0.
 */
namespace CYMENEX.IxriVik.Model {
	#region ParagraphFrameHorizontalRule
	public enum ParagraphFrameHorizontalRule {
		Auto, 
		AtLeast,
		Exact
	}
	#endregion
}
