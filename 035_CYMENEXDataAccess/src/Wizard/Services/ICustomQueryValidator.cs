/*
 * Validates SQL text against connection parameters; message is passed by ref, so callers supply an
 * assigned string that the implementation may overwrite alongside its bool result.
 */
using CYMENEX.DataAccess.ConnectionParameters;

namespace CYMENEX.DataAccess.Wizard.Services
{
    public interface ICustomQueryValidator
    {
        bool Validate(DataConnectionParametersBase connectionParameters, string sql, ref string message);
    }
}
