/*
 * Describes how a provider writes aliases: the opening and closing marks, whether strings use
 * single quotes, and the longest allowed table and column aliases.
 */
namespace CYMENEX.DataAccess.Native.Sql.ConnectionProviders {
    public interface IAliasFormatter {
        string AliasLead { get; }
        string AliasEnd { get; }
        bool SingleQuotedString { get; }
        int MaxTableAliasLength { get; }
        int MaxColumnAliasLength { get; }
    }
}
