/*
 * A query builder model that combines the UI view model and a display-name provider. It adds the
 * list of existing sources, a DBSchema built from SourceNode items, and a scheme provider.
 * FindAvailableItem looks items up by source, and its name argument defaults to null when left
 * out.
 */
using System.Collections.Generic;
using CYMENEX.Data;
using CYMENEX.DataAccess.DataFederation;
using CYMENEX.DataAccess.Sql;
namespace CYMENEX.DataAccess.Native.DataFederation.QueryBuilder {
	public interface INativeQueryBuilderModel : IQueryBuilderUIViewModel, IDisplayNameProvider {
		IList<Source> ExistingSources { get; }
		DBSchema GetDBSchema(IEnumerable<SourceNode> nodes);
		AvailableItemData FindAvailableItem(Source source, string name = null);
		IFederatedDataSourceSchemeProvider DataSourceSchemeProvider { get; }
	}
}
