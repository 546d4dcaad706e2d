/*
 * A contract that returns a MongoDBDataConnection looked up by a string name.
 */
namespace CYMENEX.DataAccess.MongoDB {
	public interface IMongoDBConnectionProviderService {
		MongoDBDataConnection LoadConnection(string name);
	}
}
