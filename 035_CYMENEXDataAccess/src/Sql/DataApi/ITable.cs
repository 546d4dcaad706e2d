/*
 * Named table that enumerates its rows and exposes columns by index or name, as well as its detail
 * relations. Both column and relation lookups have a Try form that returns a bool instead of an
 * item.
 */
using System.Collections.Generic;
namespace CYMENEX.DataAccess.Sql.DataApi {
	public interface ITable : IEnumerable<IRow> {
		string Name { get; }
		IEnumerable<IColumn> Columns { get; }
		IColumn GetColumn(int index);
		IColumn GetColumn(string name);
		bool TryGetColumn(string name, out IColumn column);
		IRow this[int rowIndex] { get; }
		IEnumerable<IRelation> DetailRelations { get; }
		IRelation GetDetailRelation(string name);
		bool TryGetDetailRelation(string name, out IRelation relation);
	}
}
