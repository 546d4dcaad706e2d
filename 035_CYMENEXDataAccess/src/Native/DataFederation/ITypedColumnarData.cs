/*
 * An enumerable set of ITypedColumn items with a by-name indexer, a shared RowCount and a
 * HasColumns flag.
 */
using System.Collections;
using System.Collections.Generic;
namespace CYMENEX.DataAccess.Native.DataFederation {
	public interface ITypedColumnarData : IEnumerable<ITypedColumn> {
		ITypedColumn this[string name] { get; }
		int RowCount { get; }
		bool HasColumns { get; }
	}
}
