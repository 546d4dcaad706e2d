/*
 * Removes the provider's default schema from an object name.
 */
using System.Security.Cryptography.X509Certificates;

namespace CYMENEX.DataAccess.Native.Sql.ConnectionProviders
{
    public interface ISupportDefaultSchema
    {
        string RemoveDefaultSchema(string name);
    }


}
