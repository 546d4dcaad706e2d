using CYMENEX.DataAccess.Json;

namespace CYMENEX.DataAccess.Web {
	/// <summary>
	/// A factory that creates instances of the connection service provider for the data wizard 
	/// that is used to get information about a JSON data connection.
	/// </summary>
	public interface IJsonDataConnectionProviderFactory {
		/// <summary>
		/// Returns the JSON connection service the wizard queries for connection information.
		/// </summary>
		IJsonDataConnectionProviderService Create();
	}
}
