/*
 * JSON counterpart of the SQL connection store, typed to JsonDataConnection throughout and
 * checking names with ContainsConnection rather than Contains.
 */
using CYMENEX.DataAccess.Json;
using CYMENEX.DataAccess.Wizard.Model;
using System.Collections.Generic;

namespace CYMENEX.DataAccess.Wizard.Services
{
    public interface IJsonConnectionStorageService
    {
        IEnumerable<JsonDataConnection> GetConnections();
        bool ContainsConnection(string connectionName);
        bool CanSaveConnection { get; }
        /// <summary>
        /// Unlike the SQL store, SaveConnection requires the concrete JsonDataConnection type, the
        /// same type GetConnections yields.
        /// </summary>
        void SaveConnection(string connectionName, JsonDataConnection connection, bool saveCredentials);
    }
}
