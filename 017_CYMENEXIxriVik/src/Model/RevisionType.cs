/*
 * Eighteen revision kinds numbered implicitly from Insert at 0 to TableRowDelete at 17.
 */
namespace CYMENEX.IxriVik.Model {
	#region RevisionType
	public enum RevisionType {
		Insert,
		Delete,
		MoveFrom,
		MoveTo,
		RunPropertiesChange,
		ParagraphPropertiesChange,
		SectionPropertiesChange,
		TablePropertiesChange,
		TableRowPropertiesChange,
		TableCellPropertiesChange,
		TableCellInsert,
		TableCellDelete,
		TableCellMerge,
		TableCellSplit,

		/// <summary>
		/// Numbering continues across the blank line: CharacterStylePropertiesChange is 14 and
		/// TableRowInsert is 16.
		/// </summary>
		CharacterStylePropertiesChange,
		ParagraphStylePropertiesChange,
		TableRowInsert,
		TableRowDelete
	}
	#endregion
}
