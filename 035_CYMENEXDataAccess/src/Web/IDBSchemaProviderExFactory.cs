using CYMENEX.DataAccess.Sql;

namespace CYMENEX.DataAccess.Web {
	/// <summary>
	/// A factory service that creates instances of the database schema provider service.
	/// </summary>
	public interface IDBSchemaProviderExFactory {
		/// <summary>
		/// Gets an instance of the database schema provider service.
		/// </summary>
		/// <returns>An object that implements the <see cref="IDBSchemaProviderEx"/> interface.</returns>
		IDBSchemaProviderEx Create();
	}
}
