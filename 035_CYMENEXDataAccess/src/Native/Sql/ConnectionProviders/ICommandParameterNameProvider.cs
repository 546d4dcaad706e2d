/*
 * Supplies the format strings for command parameter names.
 */
namespace CYMENEX.DataAccess.Native.Sql.ConnectionProviders
{
    using System.Collections.Generic;

    public interface ICommandParameterNameProvider
    {
        IEnumerable<string> GetCommandParameterNameFormats();
    }

}
