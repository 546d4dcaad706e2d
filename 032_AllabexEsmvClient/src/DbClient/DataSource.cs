namespace Allabex.DbClient.Configuration
{
    /// <summary>
    /// The database a command runs against.
    /// </summary>
    public class DataSource
    {
        public DataSource(string connectionString)
        {
            ConnectionString = connectionString;
        }

        public string ConnectionString { get; }
    }
}
