/*
 * Two query kinds; the default value, 0, is TableOrCustomSql.
 */
namespace CYMENEX.DataAccess.Wizard.Presenters
{
    public enum QueryType
    {
        TableOrCustomSql,
        StoredProcedure
    }
}
