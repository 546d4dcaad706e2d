/*
 * Names a changed page-numbering setting of a section; None is 0 and BatchUpdate is 5.
 */
namespace CYMENEX.IxriVik.Model {
	#region SectionPageNumberingChangeType
	public enum SectionPageNumberingChangeType {
		None,
		ChapterSeparator,
		ChapterHeaderStyle,
		NumberingFormat,
		StartingPageNumber,
		BatchUpdate
	}
	#endregion
}
