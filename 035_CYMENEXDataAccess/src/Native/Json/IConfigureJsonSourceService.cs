/*
 * Returns a configured JSON source for a data source name and connection name.
 */
using CYMENEX.DataAccess.Json;

namespace CYMENEX.DataAccess.Native.Json {
    public interface IConfigureJsonSourceService {
        JsonSourceBase Configure(string dataSourceName, string connectionName, JsonSourceBase jsonSource);
    }
}
