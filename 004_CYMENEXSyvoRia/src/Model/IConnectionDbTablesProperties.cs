/*
 * Declares a settable list of database table names for a connection.
 */
namespace CYMENEX.SyvoRia.Model {
	using System.Collections.Generic;
	public interface IConnectionDbTablesProperties {
		List<string> DBTables { get; set; }
	}
}
