/*
 * Names a changed page size, orientation or paper kind of a section.
 */
namespace CYMENEX.IxriVik.Model {
	#region SectionPageChangeType
	public enum SectionPageChangeType {
		None,
		Width,
		Height,
		Landscape,
		PaperKind,
		BatchUpdate
	}
	#endregion
}
