using Allabex.DbClient.Configuration;

namespace Allabex.Webservice.Lib.Extensions
{
    public static class SqlSettingsExtensions
    {
        /// <summary>
        /// The settings of the named database; an empty name asks for the default one.
        /// </summary>
        public static SqlClientSettings GetSqlSettings(this Func<string, SqlClientSettings> sqlSettingsFactory, string name)
        {
            return sqlSettingsFactory(name);
        }
    }
}
