using System.Data.Common;
using Allabex.Core.Data;

namespace Allabex.Webservice.Lib
{
    /// <summary>
    /// Database access through the ADO.NET provider the host registers (any DbProviderFactory).
    /// </summary>
    public class DbAdapter
    {
        private readonly DbProviderFactory m_providerFactory;

        public DbAdapter(DbProviderFactory providerFactory)
        {
            m_providerFactory = providerFactory;
        }

        /// <summary>
        /// Opens a connection to the data source. Returns (true, null) when it opens; otherwise
        /// (false, the error text), or throws when throwOnError is set.
        /// </summary>
        public async Task<(bool Success, string? Message)> CheckConnectionAsync(CommandArguments arguments, bool throwOnError, CancellationToken cancellationToken)
        {
            try
            {
                await using DbConnection connection = m_providerFactory.CreateConnection()
                    ?? throw new InvalidOperationException("The database provider creates no connections");
                connection.ConnectionString = arguments.DataSource.ConnectionString;
                await connection.OpenAsync(cancellationToken);
                return (true, null);
            }
            catch (Exception ex) when (!throwOnError && ex is not OperationCanceledException)
            {
                return (false, ex.Message);
            }
        }
    }
}
