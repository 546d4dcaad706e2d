/*
 * Names a changed table row setting; ShadingInfoIndex (9) and DivId (10) come after BatchUpdate
 * (8).
 */
namespace CYMENEX.IxriVik.Model {
	#region TableRowChangeType
	public enum TableRowChangeType {
		None,
		Header,
		HideCellMark,
		CantSplit,
		TableRowAlignment,
		TableRowConditionalFormatting,
		GridAfter,
		GridBefore,
		BatchUpdate,
		ShadingInfoIndex,
		DivId
	}
	#endregion
}
