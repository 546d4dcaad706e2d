/*
 * Five style kinds, from ParagraphStyle at 0 to TableCellStyle at 4.
 */
namespace CYMENEX.IxriVik.Model {
	#region StyleType
	public enum StyleType {
		ParagraphStyle,
		CharacterStyle,
		TableStyle,
		NumberingListStyle,
		TableCellStyle
	}
	#endregion
}
