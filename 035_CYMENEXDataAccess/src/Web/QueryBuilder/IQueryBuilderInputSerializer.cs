/*
 * Turns two kinds of incoming data into library objects: a JSON string into a SqlDataConnection,
 * and a SaveQueryRequest data contract into a QueryBuilderInput.
 */
using CYMENEX.DataAccess.Json;
using CYMENEX.DataAccess.Sql;
using CYMENEX.DataAccess.Web.QueryBuilder.DataContracts;

namespace CYMENEX.DataAccess.Web.QueryBuilder
{
    public interface IQueryBuilderInputSerializer
    {
        SqlDataConnection DeserializeSqlDataConnection(string connectionJson);
        QueryBuilderInput DeserializeSaveQueryRequest(SaveQueryRequest saveQueryRequest);
    }
}
