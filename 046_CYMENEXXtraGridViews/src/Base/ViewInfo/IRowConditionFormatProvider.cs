/*
 * Contract for objects that expose a row's condition info and its format-rule info.
 */
namespace CYMENEX.XtraGrid.Views.Base.ViewInfo {
	public interface IRowConditionFormatProvider {
		ConditionInfo ConditionInfo { get; }
		RowFormatRuleInfo FormatInfo { get; }
	}
}
