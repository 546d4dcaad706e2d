/*
 * Aggregates eight source-specific model interfaces, plus a DataSourceType and a name, into one
 * model type.
 */
using CYMENEX.DataAccess.DataFederation;
using CYMENEX.DataAccess.Excel;
using CYMENEX.DataAccess.Json;
using CYMENEX.DataAccess.MongoDB;

namespace CYMENEX.DataAccess.Wizard.Model
{
    /// <summary>
    /// Several bases declare members with the same name, such as DataConnection, Queries, Query,
    /// Relations and SchemaDiscoveryMaxItemCount; read through IDataSourceModel these names are
    /// ambiguous, so callers cast to the specific base interface first.
    /// </summary>
    public interface IDataSourceModel : ISqlDataSourceModel, IEFDataSourceModel, IObjectDataSourceModel, IExcelDataSourceModel, IJsonDataSourceModel,
    IMongoDBDataSourceModel, IXPObjectSourceModel, IFederationDataSourceModel
    {
        DataSourceType DataSourceType { get; set; }
        string DataSourceName { get; set; }
    }
}
