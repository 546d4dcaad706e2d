/*
 * Single row that enumerates its cell values and reads them by column object, by index or by name,
 * typed or untyped. It reaches detail rows through a relation object or a relation name.
 */
using System.Collections;
using System.Collections.Generic;

namespace CYMENEX.DataAccess.Sql.DataApi {
	public interface IRow : IEnumerable<object> {
		T GetValue<T>(IColumn column);
		T GetValue<T>(int columnIndex);
		T GetValue<T>(string columnName);
		object this[int columnIndex] { get; }
		object this[string columnName] { get; }
		IEnumerable<IRow> GetDetailRows(IRelation relation);
		IEnumerable<IRow> GetDetailRows(string relationName);
	}
}
