/*
 * Read-only column that exposes its name and type, and reads a value by row object, by row index
 * or through an untyped indexer.
 */
using System;
namespace CYMENEX.DataAccess.Sql.DataApi {
	public interface IColumn {
		string Name { get; }
		Type Type { get; }
		T GetValue<T>(IRow row);
		T GetValue<T>(int rowIndex);
		object this[int rowIndex] { get; }
	}
}
