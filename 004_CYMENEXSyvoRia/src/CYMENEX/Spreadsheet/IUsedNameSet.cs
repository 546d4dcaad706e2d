/*
 * Reports names already in use: table names as a set, and defined names through a query or an
 * enumeration.
 */
namespace CYMENEX.Spreadsheet {
	using System.Collections.Generic;

	public interface IUsedNameSet {
		HashSet<string> TableNames { get; }
		bool ContainsDefinedName(string name);
		IEnumerable<string> ExistingDefinedNames { get; }
	}
}
