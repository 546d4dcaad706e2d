/*
 * Horizontal frame alignment choices; None is last at 5, so Left is the default.
 */
namespace CYMENEX.IxriVik.Model {
	#region ParagraphFrameHorizontalPositionAlignment
	public enum ParagraphFrameHorizontalPositionAlignment {
		Left,
		Center,
		Right,
		Inside,
		Outside,
		None
	}
	#endregion
}
