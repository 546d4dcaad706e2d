/*
 * Says whether ORDER BY should refer to an expression by its alias.
 */
namespace CYMENEX.DataAccess.Native.Sql.ConnectionProviders
{
    public interface ISupportOrderByExpressionAlias
    {
        bool ReplaceExpressionWithAlias { get; }
    }
}
