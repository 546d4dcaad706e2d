/*
 * Holds a database connection's command type, connection string, command and server command text;
 * CopyFrom copies all four values from another instance.
 */
using CYMENEX.SyvoRia.Internal;

namespace CYMENEX.SyvoRia.Model {
	public class ConnectionDatabaseProperties {
		public DatabaseCommandType CommandType { get; set; }
		public string ConnectionString { get; set; }
		public string Command { get; set; }
		public string ServerCommand { get; set; }

		public void CopyFrom(ConnectionDatabaseProperties source) {
			this.CommandType = source.CommandType;
			this.ConnectionString = source.ConnectionString;
			this.Command = source.Command;
			this.ServerCommand = source.ServerCommand;
		}
	}
}
