/*
 * Describes an item by its Source and name, with flags for whether it is missing and whether it is
 * a table.
 */
using CYMENEX.DataAccess.DataFederation;
namespace CYMENEX.DataAccess.Native.DataFederation.QueryBuilder {
	public interface IMissingItem {
		bool IsMissing { get; }
		Source Source { get; }
		string Name { get; }
		bool IsTable { get; }

	}
}
