/*
 * SQL source model with read-only relation and checkable query lists, a current SqlQuery and its
 * text; both lists can be edited in place but not swapped out.
 */
using CYMENEX.DataAccess.Sql;
using System.Collections.Generic;

namespace CYMENEX.DataAccess.Wizard.Model
{
    public interface ISqlDataSourceModel : ISqlDataConnectionModel
    {
        List<MasterDetailInfo> Relations { get; }
        List<CheckItem<SqlQuery>> Queries { get; }
        SqlQuery Query { get; set; }
        string SqlQueryText { get; set; }
    }
}
