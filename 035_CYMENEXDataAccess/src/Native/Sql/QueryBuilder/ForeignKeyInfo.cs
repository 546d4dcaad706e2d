/*
 * Mutable value type holding three strings; copies are independent on assignment.
 */
namespace CYMENEX.DataAccess.Native.Sql.QueryBuilder;

public struct ForeignKeyInfo
{
    public string ColumnName { get; set; }
    public string ParentColumnName { get; set; }
    public string PrimaryKeyTable { get; set; }
}
