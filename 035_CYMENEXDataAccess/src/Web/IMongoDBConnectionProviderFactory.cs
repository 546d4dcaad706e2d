/*
 * Factory contract whose Create returns an IMongoDBConnectionProviderService.
 */
using CYMENEX.DataAccess.MongoDB;

namespace CYMENEX.DataAccess.Web {
	public interface IMongoDBConnectionProviderFactory {
		IMongoDBConnectionProviderService Create();
	}
}
