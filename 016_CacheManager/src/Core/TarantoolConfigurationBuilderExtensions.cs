using System;
using CacheManager.Core;
using CacheManager.Core.Utility;
using CacheManager.Tarantool;

namespace CacheManager.Core
{
    /// <summary>
    /// Contains extensions for the the cache building to simplify the Tarantool cache setup.
    /// </summary>
    public static class TarantoolConfigurationBuilderExtensions
    {
        /// <summary>
        /// Adds a new Tarantool configuration to the builder configuration.
        /// </summary>
        /// <param name="part">Configuration part</param>
        /// <param name="configurationKey">Key used to identify the configuration.</param>
        /// <param name="connectionString">The Tarantool connection string.</param>
        /// <returns>The configuration setup part</returns>
        public static ConfigurationBuilderCachePart WithTarantoolConfiguration(this ConfigurationBuilderCachePart part, string configurationKey, string connectionString)
        {
            // Both values are checked up front so a blank key or connection string fails here
            // rather than later when a handle looks it up.
            Guard.NotNullOrWhiteSpace(configurationKey, nameof(configurationKey));
            Guard.NotNullOrWhiteSpace(connectionString, nameof(connectionString));

            // Registration goes into a static store, not into this builder part, so the key is
            // visible to every cache built afterwards; it must run before a handle using the same
            // key is created.
            TarantoolConfigurations.AddConfiguration(new TarantoolConfiguration(configurationKey, connectionString));

            // The part is returned unchanged so calls can be chained; the Tarantool settings live
            // only in the static store.
            return part;
        }

        /// <summary>
        /// Adds a new Tarantool cache based on <see cref="TarantoolCacheHandle{TCacheValue}" /> to the cache manager configuration.
        /// </summary>
        /// <param name="part">Configuration part</param>
        /// <param name="tarantoolConfigurationKey">The Tarantool configuration key declared via <see cref="WithTarantoolConfiguration(ConfigurationBuilderCachePart, string, string)"/>.</param>
        /// <param name="isBackplaneSource">Indicates whether the cache should be updated by a backplane event automatically.</param>
        /// <returns>The cache configuration part.</returns>
        /// <exception cref="ArgumentNullException">part</exception>
        public static ConfigurationBuilderCacheHandlePart WithTarantoolCacheHandle(this ConfigurationBuilderCachePart part, string tarantoolConfigurationKey, bool isBackplaneSource = true)
        {
            Guard.NotNull(part, nameof(part));
            // The open generic type is passed rather than a closed one because the value type is
            // only known when the cache manager is built; the configuration key becomes the handle
            // name, which is how the handle finds the settings registered under that key.
            return part.WithHandle(typeof(TarantoolCacheHandle<>), tarantoolConfigurationKey, isBackplaneSource);
        }

        /// <summary>
        /// Adds a new Tarantool cache based on <see cref="AsyncTarantoolCacheHandle{TCacheValue}" /> to the cache manager configuration.
        /// </summary>
        /// <param name="part">Configuration part</param>
        /// <param name="tarantoolConfigurationKey">The Tarantool configuration key declared via <see cref="WithTarantoolConfiguration(ConfigurationBuilderCachePart, string, string)"/>.</param>
        /// <param name="isBackplaneSource">Indicates whether the cache should be updated by a backplane event automatically.</param>
        /// <returns>The cache configuration part.</returns>
        /// <exception cref="ArgumentNullException">part</exception>
        public static ConfigurationBuilderCacheHandlePart WithAsyncTarantoolCacheHandle(this ConfigurationBuilderCachePart part, string tarantoolConfigurationKey, bool isBackplaneSource = true)
        {
            // Same rules as the synchronous variant; only the handle type differs.
            Guard.NotNull(part, nameof(part));
            return part.WithHandle(typeof(AsyncTarantoolCacheHandle<>), tarantoolConfigurationKey, isBackplaneSource);
        }
    }
}
