/*
 * What a frame's horizontal position is measured from: page, column or margin.
 */
namespace CYMENEX.IxriVik.Model {
	#region ParagraphFrameHorizontalPositionType
	public enum ParagraphFrameHorizontalPositionType {
		Page,
		Column,
		Margin,
	}
	#endregion
}
