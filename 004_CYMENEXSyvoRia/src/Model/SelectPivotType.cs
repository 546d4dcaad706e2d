/*
 * Pivot selection scopes, from labels only to the entire pivot table.
 */
namespace CYMENEX.SyvoRia.Model {
	#region SelectPivotType
	public enum SelectPivotType {
		Label,
		Value,
		LabelAndValue,
		EntirePivotTable
	}
	#endregion
}
