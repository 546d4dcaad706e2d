using CYMENEX.DataAccess.Sql;

namespace CYMENEX.DataAccess.Web {
	/// <summary>
	/// A factory that creates instances of the extended database schema provider, used by the data source wizard to access database metadata.
	/// </summary>
	public interface IDataSourceWizardDBSchemaProviderExFactory {
		/// <summary>
		/// Gets an instance of the extended database schema provider service that can be used by the data source wizard.
		/// </summary>
		/// <returns>An object that implements the <see cref="IDBSchemaProviderEx"/> interface.</returns>
		IDBSchemaProviderEx Create();
	}
}
