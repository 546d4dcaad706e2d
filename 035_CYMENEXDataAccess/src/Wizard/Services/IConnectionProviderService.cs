/*
 * Single lookup that returns a SqlDataConnection for a given connection name.
 */
using CYMENEX.DataAccess.Sql;

namespace CYMENEX.DataAccess.Wizard.Services
{
    public interface IConnectionProviderService
    {
        SqlDataConnection LoadConnection(string connectionName);
    }
}
