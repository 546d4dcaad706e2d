using System;
using System.Collections.Concurrent;
using CacheManager.Core.Utility;

namespace CacheManager.Tarantool
{
    /// <summary>
    /// Tarantool connection settings registered under a configuration key.
    /// </summary>
    public class TarantoolConfiguration
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="TarantoolConfiguration"/> class.
        /// </summary>
        /// <param name="key">Key used to identify the configuration.</param>
        /// <param name="connectionString">The Tarantool connection string, "[user[:password]@]host:port".</param>
        public TarantoolConfiguration(string key, string connectionString)
        {
            Guard.NotNullOrWhiteSpace(key, nameof(key));
            Guard.NotNullOrWhiteSpace(connectionString, nameof(connectionString));
            Key = key;
            ConnectionString = connectionString;
        }

        /// <summary>Gets the configuration key.</summary>
        public string Key { get; }

        /// <summary>Gets the Tarantool connection string.</summary>
        public string ConnectionString { get; }
    }

    /// <summary>
    /// Process-wide store of the Tarantool configurations, by key.
    /// </summary>
    public static class TarantoolConfigurations
    {
        private static readonly ConcurrentDictionary<string, TarantoolConfiguration> Configurations =
            new ConcurrentDictionary<string, TarantoolConfiguration>();

        /// <summary>
        /// Adds the configuration, replacing one registered earlier under the same key.
        /// </summary>
        /// <param name="configuration">The configuration.</param>
        public static void AddConfiguration(TarantoolConfiguration configuration)
        {
            Guard.NotNull(configuration, nameof(configuration));
            Configurations[configuration.Key] = configuration;
        }

        /// <summary>
        /// Gets the configuration registered under the key.
        /// </summary>
        /// <param name="configurationName">The configuration key.</param>
        /// <exception cref="InvalidOperationException">No configuration has that key.</exception>
        public static TarantoolConfiguration GetConfiguration(string configurationName)
        {
            Guard.NotNullOrWhiteSpace(configurationName, nameof(configurationName));
            if (!Configurations.TryGetValue(configurationName, out var configuration))
            {
                throw new InvalidOperationException(
                    $"No Tarantool configuration is registered with key '{configurationName}'.");
            }

            return configuration;
        }
    }
}
