/*
 * Names a changed line-numbering setting of a section; BatchUpdate is last at 5.
 */
namespace CYMENEX.IxriVik.Model {
	#region SectionLineNumberingChangeType
	public enum SectionLineNumberingChangeType {
		None, 
		Distance,
		StartingLineNumber,
		Step, 
		NumberingRestartType, 
		BatchUpdate
	}
	#endregion
}
