/*
 * Internal hook that picks the CommandBehavior for a given command type.
 */
namespace CYMENEX.DataAccess.Native.Sql.ConnectionProviders
{
    using System.Data;

    internal interface INeedSpecificCommandBehavior    
    {
        CommandBehavior GetCommandBehavior(CommandType commandType);
    }
}
