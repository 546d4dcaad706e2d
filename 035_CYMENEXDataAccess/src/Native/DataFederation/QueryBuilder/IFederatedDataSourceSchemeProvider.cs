/*
 * A contract that returns the scheme of a federated data source as a sequence of QueryItemInfo.
 */
using System.Collections.Generic;
using CYMENEX.DataAccess.DataFederation;
using CYMENEX.DataAccess.Sql;
namespace CYMENEX.DataAccess.Native.DataFederation.QueryBuilder {
	public interface IFederatedDataSourceSchemeProvider {
		IEnumerable<QueryItemInfo> GetScheme();
	}
}
