/*
 * Master-detail link between two tables, matched through paired key column sequences, which
 * returns the detail rows belonging to one master row given as a row or as an index.
 */
using System.Collections.Generic;
namespace CYMENEX.DataAccess.Sql.DataApi {
	public interface IRelation {
		string Name { get; }
		ITable Master { get; }
		ITable Detail { get; }
		IEnumerable<IColumn> MasterKeyColumns { get; }
		IEnumerable<IColumn> DetailKeyColumns { get; }
		IEnumerable<IRow> GetDetailRows(IRow masterRow);
		IEnumerable<IRow> GetDetailRows(int masterRowIndex);
	}
}
