/*
 * Declares a table naming service with a settable prefix. It names a copy of a table or a new
 * table against the existing names.
 */
using System.Collections.Generic;

namespace CYMENEX.SyvoRia.Services {
	public interface ITableNameCreationService {
		string Prefix { get; set; }
		string GetNewNameForTableCopy(ISet<string> existingTablesNames, string tableName);
		string GetNewTableName(IList<string> existingTablesNames);
	}
}
