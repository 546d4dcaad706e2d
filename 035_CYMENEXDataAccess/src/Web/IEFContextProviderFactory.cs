using CYMENEX.Data.Entity;
using CYMENEX.DataAccess.Web;

namespace CYMENEX.DataAccess.Web {
	/// <summary>
	/// A factory that creates instances of the Entity Framework context provider service, used by the data source wizard.
	/// </summary>
	public interface IEFContextProviderFactory {
		/// <summary>
		/// Gets an instance of the Entity Framework context provider service that can be used by the data source wizard.
		/// </summary>
		/// <returns>An object that implements the <see cref="IEFContextProvider"/> interface.</returns>
		IEFContextProvider Create();
	}
}
