/*
 * SQL connection store that lists SqlDataConnection objects, checks names with Contains, reports
 * CanSaveConnection and saves under a name with a credentials switch.
 */
using CYMENEX.DataAccess.Sql;
using CYMENEX.DataAccess.Wizard.Model;
using System.Collections.Generic;

namespace CYMENEX.DataAccess.Wizard.Services
{
    public interface IConnectionStorageService
    {
        IEnumerable<SqlDataConnection> GetConnections();
        bool Contains(string connectionName);
        bool CanSaveConnection { get; }
        /// <summary>
        /// Accepts any IDataConnection, while GetConnections yields only SqlDataConnection objects.
        /// </summary>
        void SaveConnection(string connectionName, IDataConnection connection, bool saveCredentials);
    }
}
