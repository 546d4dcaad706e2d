/*
 * Callbacks the query builder view model accepts: one warns about a circular relation between two
 * columns, the other confirms updating a relation between two tables.
 */
namespace CYMENEX.DataAccess.Native.Sql.QueryBuilder
{
    public delegate void ShowCircularRelationWarningDelegate(string parentTableName, string parentColumnName, string nestedTableName, string nestedColumnName);

    public delegate bool ShowRelationUpdatingConfirmationDelegate(string parentTableName, string nestedTableName);
}
