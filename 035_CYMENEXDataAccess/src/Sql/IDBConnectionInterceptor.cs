/*
 * Two callbacks, named for the moments before and after a connection opens, each given the data
 * connection name and the connection.
 */
using System.Data;
namespace CYMENEX.DataAccess.Sql {
	public interface IDBConnectionInterceptor {
		void ConnectionOpening(string sqlDataConnectionName, IDbConnection connection);
		void ConnectionOpened(string sqlDataConnectionName, IDbConnection connection);
	}
}
