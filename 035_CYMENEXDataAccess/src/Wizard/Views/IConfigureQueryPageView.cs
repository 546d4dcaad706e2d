/*
 * SQL query contract with the query type, SQL text and stored procedure index as settable state,
 * Initialize flags and an IAliasFormatter, a stored procedure list, a runner factory, and four
 * events.
 */
using CYMENEX.DataAccess.Native.Sql.ConnectionProviders;
using CYMENEX.DataAccess.Sql;
using CYMENEX.DataAccess.UI.Wizard;
using CYMENEX.DataAccess.Wizard.Presenters;
using CYMENEX.DataAccess.Wizard.Services;
using System;
using System.Collections.Generic;

namespace CYMENEX.DataAccess.Wizard.Views
{
    public interface IConfigureQueryPageView
    {
        QueryType QueryType { get; set; }
        string SqlString { get; set; }
        /// <summary>
        /// An int index, presumably into the items given to InitializeStoredProcedures.
        /// </summary>
        int SelectedStoredProcedureIndex { get; set; }

        /// <summary>
        /// allowCustomSql and storedProceduresSupported are passed per call, together with the
        /// IAliasFormatter.
        /// </summary>
        void Initialize(bool allowCustomSql, bool storedProceduresSupported, IAliasFormatter aliasFormatter);
        /// <summary>
        /// Builds a QueryBuilderRunnerBase from a schema provider, a DBSchema, the
        /// SqlDataConnection and the parameter service, all supplied together.
        /// </summary>
        QueryBuilderRunnerBase CreateQueryBuilderRunner(IDBSchemaProviderEx schemaProvider, DBSchema dbSchema, SqlDataConnection connection, IParameterService parameterService);
        void InitializeStoredProcedures(IEnumerable<DBStoredProcedureViewInfo> items);

        /// <summary>
        /// Four events, all using the non-generic EventHandler, cover changes of type, text and
        /// procedure and a request to run the query builder.
        /// </summary>
        event EventHandler QueryTypeChanged;
        event EventHandler RunQueryBuilder;
        event EventHandler SqlStringChanged;
        event EventHandler StoredProcedureChanged;
    }
}
