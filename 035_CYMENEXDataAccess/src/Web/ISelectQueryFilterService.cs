/*
 * Single hook that maps a SelectQuery and its CriteriaOperator filter to the CriteriaOperator to
 * use, which may be the one passed in or a new one.
 */
using CYMENEX.Data.Filtering;
using CYMENEX.DataAccess.Sql;

namespace CYMENEX.DataAccess.Web
{
    public interface ISelectQueryFilterService
    {
        CriteriaOperator CustomizeFilterExpression(SelectQuery query, CriteriaOperator filterExpression);
    }
}
