#nullable disable

namespace Allabex.DbClient.Configuration
{
    /// <summary>
    /// Settings of one database the service works with.
    /// </summary>
    public class SqlClientSettings
    {
        /// <summary>
        /// The connection string, in the syntax of the provider the host registers.
        /// </summary>
        public string ConnectionSettings { get; set; }
    }
}
