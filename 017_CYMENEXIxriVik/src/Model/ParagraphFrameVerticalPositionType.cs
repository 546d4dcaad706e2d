/*
 * What a frame's vertical position is measured from: page, paragraph or margin.
 */
namespace CYMENEX.IxriVik.Model {
	#region ParagraphFrameVerticalPositionType
	public enum ParagraphFrameVerticalPositionType {
		Page,
		Paragraph,
		Margin,
	}
	#endregion
}
