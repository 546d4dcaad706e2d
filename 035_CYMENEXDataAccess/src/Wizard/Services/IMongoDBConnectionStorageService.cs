/*
 * MongoDB counterpart of the SQL connection store, typed to MongoDBDataConnection throughout and
 * checking names with ContainsConnection.
 */
using CYMENEX.DataAccess.MongoDB;
using CYMENEX.DataAccess.Wizard.Model;
using System.Collections.Generic;

namespace CYMENEX.DataAccess.Wizard.Services
{
	public interface IMongoDBConnectionStorageService
	{
		IEnumerable<MongoDBDataConnection> GetConnections();
		bool ContainsConnection(string connectionName);
		bool CanSaveConnection { get; }
		/// <summary>
		/// Requires the concrete MongoDBDataConnection type rather than IDataConnection, matching
		/// what GetConnections yields.
		/// </summary>
		void SaveConnection(string connectionName, MongoDBDataConnection connection, bool saveCredentials);
	}
}
