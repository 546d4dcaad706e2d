/*
 * Callback that can replace a select query's filter through its ref parameter.
 */
using CYMENEX.Data.Filtering;

namespace CYMENEX.DataAccess.Native.Sql {
    public delegate void CustomizeQueryFilterCalback(CYMENEX.DataAccess.Sql.SelectQuery query, ref CriteriaOperator filter);
}
