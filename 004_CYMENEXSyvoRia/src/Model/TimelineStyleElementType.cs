/*
 * Timeline style elements, nine values numbered from WholeTable 0 to SelectedTimeBlockSpace 8.
 */
namespace CYMENEX.SyvoRia.Model {
	#region TimelineStyleElementType
	public enum TimelineStyleElementType {
		WholeTable,
		HeaderRow,
		SelectionLabel,
		TimeLevel,
		PeriodLabel1,
		PeriodLabel2,
		SelectedTimeBlock,
		UnselectedTimeBlock,
		SelectedTimeBlockSpace
	}
	#endregion
}
