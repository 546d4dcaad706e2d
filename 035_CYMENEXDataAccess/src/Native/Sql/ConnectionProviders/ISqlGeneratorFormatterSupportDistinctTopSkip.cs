
/*
 * Works like the top-only formatter but also takes a count of records to skip before the top
 * count, so a SELECT DISTINCT can be paged.
 */
namespace CYMENEX.DataAccess.Native.Sql.ConnectionProviders {
    public interface ISqlGeneratorFormatterSupportDistinctTopSkip {
        string FormatSelectDistinct(
            string selectedPropertiesSql,
            string fromSql,
            string whereSql,
            string orderBySql,
            string groupBySql,
            string havingSql,
            int skipSelectedRecords,
            int topSelectedRecords);
    }
}
