/*
 * Builds a remote typed list from Entity Framework connection, source, serialized procedure and
 * filter settings, plus a custom assembly path and context name.
 */
namespace CYMENEX.DataAccess.Native.EntityFramework {
    public interface IEFTypedListProvider {
        IRemoteTypedList GetResult(string connectionStringName, string connectionString, string source, string proceduresSerialized, 
            string customAssemblyPath, string customContextName, string filtersSerialized);
    }
}
