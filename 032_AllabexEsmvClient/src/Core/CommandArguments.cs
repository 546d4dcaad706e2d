using Allabex.DbClient.Configuration;

namespace Allabex.Core.Data
{
    /// <summary>
    /// What a database call needs: the data source it runs against.
    /// </summary>
    public class CommandArguments
    {
        public CommandArguments(DataSource dataSource)
        {
            DataSource = dataSource;
        }

        public DataSource DataSource { get; }
    }
}
