// Stand-in for CacheManager.Core (not served on NuGet): the cache and cache handle configuration
// and the builder parts that the Tarantool extensions chain on.
using System;
using System.Collections.Generic;
using CacheManager.Core.Utility;

namespace CacheManager.Core
{
    /// <summary>Configuration of a whole cache manager.</summary>
    public interface ICacheManagerConfiguration
    {
        /// <summary>The handles of the cache, in the order they were added.</summary>
        IReadOnlyList<CacheHandleConfiguration> CacheHandleConfigurations { get; }
    }

    /// <summary>Configuration built by <see cref="ConfigurationBuilderCachePart"/>.</summary>
    public class CacheManagerConfiguration : ICacheManagerConfiguration
    {
        internal List<CacheHandleConfiguration> HandleList { get; } = new List<CacheHandleConfiguration>();

        public IReadOnlyList<CacheHandleConfiguration> CacheHandleConfigurations => HandleList;
    }

    /// <summary>Configuration of one cache handle.</summary>
    public class CacheHandleConfiguration
    {
        public CacheHandleConfiguration(string handleName, Type handleType, bool isBackplaneSource)
        {
            Guard.NotNullOrWhiteSpace(handleName, nameof(handleName));
            Guard.NotNull(handleType, nameof(handleType));
            Key = handleName;
            HandleType = handleType;
            IsBackplaneSource = isBackplaneSource;
        }

        /// <summary>The key that identifies the handle (its name).</summary>
        public string Key { get; }

        /// <summary>The handle type, an open generic type to be closed with the value type.</summary>
        public Type HandleType { get; }

        public bool IsBackplaneSource { get; }

        /// <summary>Expiration given to items whose mode is <see cref="ExpirationMode.Default"/>.</summary>
        public ExpirationMode ExpirationMode { get; set; } = ExpirationMode.None;

        public TimeSpan ExpirationTimeout { get; set; }
    }

    /// <summary>Builder part that adds cache handles to a cache manager configuration.</summary>
    public class ConfigurationBuilderCachePart
    {
        public ConfigurationBuilderCachePart()
            : this(new CacheManagerConfiguration())
        {
        }

        public ConfigurationBuilderCachePart(CacheManagerConfiguration configuration)
        {
            Guard.NotNull(configuration, nameof(configuration));
            Configuration = configuration;
        }

        /// <summary>The configuration being built.</summary>
        public CacheManagerConfiguration Configuration { get; }

        /// <summary>Adds a handle of the given (open generic) type under the given name.</summary>
        public ConfigurationBuilderCacheHandlePart WithHandle(Type cacheHandleBaseType, string handleName, bool isBackplaneSource)
        {
            var handle = new CacheHandleConfiguration(handleName, cacheHandleBaseType, isBackplaneSource);
            Configuration.HandleList.Add(handle);
            return new ConfigurationBuilderCacheHandlePart(handle);
        }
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
