/*
 * Vertical frame alignment choices; Inline is 0 and None is last at 6.
 */
namespace CYMENEX.IxriVik.Model {
	#region ParagraphFrameVerticalPositionAlignment
	public enum ParagraphFrameVerticalPositionAlignment {
		Inline,
		Center,
		Bottom,
		Top,
		Inside,
		Outside,
		None
	}
	#endregion
}
