/*
 * Adds formatting of an IN expression from a left operand and any number of operand strings.
 */
using CYMENEX.Xpo.DB.Helpers;

namespace CYMENEX.DataAccess.Native.Sql.ConnectionProviders {
    public interface ISqlGeneratorFormatterWithIn : ISqlGeneratorFormatter {
        string FormatIn(string leftOperand, params string[] operands);
    }
}
