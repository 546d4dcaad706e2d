/*
 * Names a changed table cell property; None is 0, ShadingInfoIndex is 10, and BatchUpdate is last
 * at 11.
 */
namespace CYMENEX.IxriVik.Model {
	#region TableCellChangeType
	public enum TableCellChangeType {
		None,
		HideCellMark,
		NoWrap,
		FitText,
		TextDirection,
		VerticalAlignment,
		ColumnSpan,
		HorizontalMerging,
		VerticalMerging,
		ConditionalFormatting,
		ShadingInfoIndex,
		BatchUpdate
	}
	#endregion
}
