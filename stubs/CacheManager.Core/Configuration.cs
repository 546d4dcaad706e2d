// Stand-in for CacheManager.Core (not served on NuGet): the cache and cache handle configuration
// and the builder parts that the Tarantool extensions chain on.
using System;
using CacheManager.Core.Utility;

namespace CacheManager.Core
{
    /// <summary>Configuration of a whole cache manager.</summary>
    public interface ICacheManagerConfiguration
    {
    }

    /// <summary>Configuration built by <see cref="ConfigurationBuilderCachePart"/>.</summary>
    public class CacheManagerConfiguration : ICacheManagerConfiguration
    {
    }

    /// <summary>Configuration of one cache handle.</summary>
    public class CacheHandleConfiguration
    {
        public CacheHandleConfiguration(string handleName)
        {
            Guard.NotNullOrWhiteSpace(handleName, nameof(handleName));
            Key = handleName;
        }

        /// <summary>The key that identifies the handle (its name).</summary>
        public string Key { get; }
    }

    /// <summary>Builder part that the Tarantool extensions add cache handles to.</summary>
    public class ConfigurationBuilderCachePart
    {
        /// <summary>The configuration being built.</summary>
        public CacheManagerConfiguration Configuration { get; } = new CacheManagerConfiguration();

        /// <summary>Adds a handle under the given name; no cache manager here builds handles of the type.</summary>
        public ConfigurationBuilderCacheHandlePart WithHandle(Type cacheHandleBaseType, string handleName, bool isBackplaneSource)
            => new ConfigurationBuilderCacheHandlePart(new CacheHandleConfiguration(handleName));
    }

    /// <summary>Builder part for one added cache handle.</summary>
    public class ConfigurationBuilderCacheHandlePart
    {
        internal ConfigurationBuilderCacheHandlePart(CacheHandleConfiguration configuration)
        {
            Configuration = configuration;
        }

        /// <summary>The configuration of the added handle.</summary>
        public CacheHandleConfiguration Configuration { get; }
    }
}
