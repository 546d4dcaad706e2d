/*
 * Names a changed page-border setting or border edge of a section; BatchUpdate is 8.
 */
namespace CYMENEX.IxriVik.Model {
	#region SectionPageBordersChangeType
	public enum SectionPageBordersChangeType {
		None,
		Display,
		OffsetFrom,
		ZOrder,
		LeftBorder,
		RightBorder,
		TopBorder,
		BottomBorder,
		BatchUpdate
	}
	#endregion
}
