/*
 * What a vertical position is anchored to: margin, page or paragraph.
 */
namespace CYMENEX.IxriVik.Model {
	#region VerticalAnchorTypes
	public enum VerticalAnchorTypes {
		Margin,
		Page,
		Paragraph
	}
	#endregion
}
