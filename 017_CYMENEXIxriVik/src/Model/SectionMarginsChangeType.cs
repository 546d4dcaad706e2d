/*
 * Names a changed section margin, gutter or header/footer offset; None is 0.
 */
namespace CYMENEX.IxriVik.Model {
	#region SectionMarginsChangeType
	public enum SectionMarginsChangeType {
		None, 
		Left,
		Right,
		Top,
		Bottom,
		Gutter, 
		GutterAlignment,
		HeaderOffset,
		FooterOffset,
		BatchUpdate
	}
	#endregion
}
