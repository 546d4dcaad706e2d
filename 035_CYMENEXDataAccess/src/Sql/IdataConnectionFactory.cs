/*
 * Handler signatures for configuring a data connection and for handling a connection error.
 */
using System.Data.Common;
using CYMENEX.Utils;

namespace CYMENEX.DataAccess.Sql {
    public delegate void ConfigureDataConnectionEventHandler(object sender, ConfigureDataConnectionEventArgs e);
    public delegate void ConnectionErrorEventHandler(object sender, ConnectionErrorEventArgs e);
}
