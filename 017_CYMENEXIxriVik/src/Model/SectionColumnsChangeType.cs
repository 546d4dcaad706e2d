/*
 * Names a changed section column setting; None is 0 and BatchUpdate is 5.
 */
namespace CYMENEX.IxriVik.Model {
	#region SectionColumnsChangeType
	public enum SectionColumnsChangeType {
		None,
		EqualWidthColumns,
		DrawVerticalSeparator,
		Space,
		ColumnCount,
		BatchUpdate
	}
	#endregion
}
