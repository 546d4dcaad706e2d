/*
 * Declares a service that raises connection events: one configures the parameters for a named
 * connection, the other handles a connection error. Both return connection parameters.
 */
using CYMENEX.DataAccess.ConnectionParameters;
using CYMENEX.DataAccess.Sql;

namespace CYMENEX.DataAccess.Native.Sql{
    public interface IDataConnectionParametersService{
        DataConnectionParametersBase RaiseConfigureDataConnection(
            string connectionName,
            DataConnectionParametersBase parameters
        );

        DataConnectionParametersBase RaiseHandleConnectionError(
            ConnectionErrorEventArgs eventArgs
        );
    }
}
