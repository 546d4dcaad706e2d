/*
 * Declares the web wizard service for SQL sources. It returns database schema or stored procedures
 * for a schema request, a data preview and a SELECT statement for a select request, and a rebuilt
 * result schema for a data source model.
 */
using CYMENEX.DataAccess.Native.Web.DataContracts;

namespace CYMENEX.DataAccess.Native.Web {
    public interface ISqlDataSourceWizardService {
        DBSchemaModel GetDBSchema(DBSchemaRequest request);
        DBSchemaModel GetDBStoredProcedures(DBSchemaRequest request);
        DataPreviewModel GetDataPreview(SelectStatementRequest request);
        SelectStatementModel GetSelectStatement(SelectStatementRequest request);
        ResultSchemaModel RebuildResultSchema(DataSourceModel request);
    }
}
