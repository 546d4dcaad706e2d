/*
 * A contract that produces a CriteriaOperator for a given table name.
 */
using CYMENEX.Data.Filtering;
namespace CYMENEX.DataAccess.Native.Data {
	public interface IDataLoaderHelper {
		CriteriaOperator RaiseCustomFilter(string tableName);
	}
}
