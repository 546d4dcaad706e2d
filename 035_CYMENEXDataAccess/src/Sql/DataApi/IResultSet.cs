/*
 * Enumerable collection of result tables that can be looked up by name or by position, plus a Try
 * lookup that returns a bool.
 */
using System.Collections.Generic;
namespace CYMENEX.DataAccess.Sql.DataApi {
	public interface IResultSet : IEnumerable<ITable> {
		ITable this[string name] { get; }
		ITable this[int index] { get; }
		bool TryGetTable(string name, out ITable table);
	}
}
