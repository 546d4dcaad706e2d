
/*
 * Formats a SELECT DISTINCT from ready-made SQL fragments for the select list, FROM, WHERE, ORDER
 * BY, GROUP BY and HAVING, limited to a top record count.
 */
namespace CYMENEX.DataAccess.Native.Sql.ConnectionProviders {
    public interface ISqlGeneratorFormatterSupportDistinctTop {
        string FormatSelectDistinct(
            string selectedPropertiesSql,
            string fromSql,
            string whereSql,
            string orderBySql,
            string groupBySql,
            string havingSql,
            int topSelectedRecords);
    }
}
