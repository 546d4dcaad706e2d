/*
 * Names a changed footnote setting of a section; ColumnsCount follows BatchUpdate, at 6.
 */
namespace CYMENEX.IxriVik.Model {
	#region SectionFootNoteChangeType
	public enum SectionFootNoteChangeType {
		None,
		Position,
		NumberingFormat,
		NumberingRestartType,
		StartingNumber,
		BatchUpdate,
		ColumnsCount
	}
	#endregion
}
