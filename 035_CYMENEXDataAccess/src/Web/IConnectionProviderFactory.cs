using CYMENEX.DataAccess.Wizard.Services;

namespace CYMENEX.DataAccess.Web {
	/// <summary>
	/// A factory service that creates instances of the connection strings provider service.
	/// </summary>
	public interface IConnectionProviderFactory {
		/// <summary>
		/// Gets an instance of the connection strings provider service implementation.
		/// </summary>
		/// <returns>An object that implements the <see cref="IConnectionProviderService"/> interface.</returns>
		IConnectionProviderService Create();
	}
}
