/*
 * Automatic column filter parsing: Parse turns criteria into a column, condition and value with an
 * IsValid flag, and CreateFilter builds criteria from those parts plus text.
 */
using CYMENEX.Data.Filtering;
namespace CYMENEX.XtraEditors {
	public interface IAutoFilterParseResult<TColumn> where TColumn : class {
		TColumn Column { get; }
		ColumnAutoFilterCondition Condition { get; }
		object Value { get; }
		bool IsValid { get; }
	}
	public interface IAutoFilterParser<TColumn> where TColumn : class {
		IAutoFilterParseResult<TColumn> Parse(CriteriaOperator criteria);
		CriteriaOperator CreateFilter(TColumn column, ColumnAutoFilterCondition condition, object value, string textValue);
	}
}
