using CYMENEX.DataAccess.ConnectionParameters;
using System.Collections.Generic;

namespace CYMENEX.DataAccess.Web {
	/// <summary>
	/// A wrapper over the default DataAccess connection string provider that gets strings from the configuration files.
	/// </summary>
	public interface IDataSourceWizardConnectionStringsProvider {
		/// <summary>
		/// Returns a collection of connection strings from the configuration file.
		/// </summary>
		/// <returns>A <see cref="System.Collections.Generic.Dictionary{TKey, TValue}"/> containing the collection of connection strings.</returns>
		Dictionary<string, string> GetConnectionDescriptions();
		/// <summary>
		/// Retrieves the data connection parameters from the application configuration file by its name.
		/// </summary>
		/// <param name="name">A connection string name.</param>
		/// <returns>A <see cref="DataConnectionParametersBase"/> object containing the connection parameters associated with the specified name.</returns>
		DataConnectionParametersBase GetDataConnectionParameters(string name);
	}
}
