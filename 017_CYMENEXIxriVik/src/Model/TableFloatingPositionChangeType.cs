/*
 * Names a changed floating-table setting: distance from text, position, alignment, anchor or
 * wrapping; None is 0 and BatchUpdate is 12.
 */
namespace CYMENEX.IxriVik.Model {
	#region TableFloatingPositionChangeType
	public enum TableFloatingPositionChangeType {
		None,
		LeftFromText,
		RightFromText,
		TopFromText,
		BottomFromText,
		TableHorizontalPosition,
		TableVerticalPosition,
		HorizontalAlign,
		VerticalAlign,
		HorizontalAnchor,
		VerticalAnchor,
		TextWrapping,
		BatchUpdate
	}
	#endregion
}
