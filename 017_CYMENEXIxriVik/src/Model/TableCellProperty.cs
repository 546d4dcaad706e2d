/*
 * Twelve table cell property identifiers from PreferredWidth (0) to Borders (11); unlike
 * TableCellChangeType, it has no None member.
 */
namespace CYMENEX.IxriVik.Model {
	#region TableCellProperty
	public enum TableCellProperty {
		PreferredWidth,
		HideCellMark,
		FitText,
		CellMargins,
		TextDirection,
		VerticalAlignment,
		ColumnSpan,
		HorizontalMerging,
		VerticalMerging,
		CellConditionalFormatting,
		ShadingInfoIndex,
		Borders
	};
	#endregion
}
