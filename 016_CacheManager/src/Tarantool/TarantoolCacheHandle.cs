using System.Threading.Tasks;
using CacheManager.Core;
using CacheManager.Core.Internal;
using CacheManager.Core.Logging;

namespace CacheManager.Tarantool
{
    /// <summary>
    /// Synchronous variant of <see cref="AsyncTarantoolCacheHandle{TCacheValue}"/>: each call waits
    /// for the asynchronous operation.
    /// </summary>
    [RequiresSerializer]
    public class TarantoolCacheHandle<TCacheValue> : AsyncTarantoolCacheHandle<TCacheValue>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="TarantoolCacheHandle{TCacheValue}"/> class.
        /// </summary>
        public TarantoolCacheHandle(
            ICacheManagerConfiguration managerConfiguration,
            CacheHandleConfiguration configuration,
            ILoggerFactory loggerFactory,
            ICacheSerializer serializer)
            : base(managerConfiguration, configuration, loggerFactory, serializer)
        {
        }

        /// <summary>Adds or replaces the item.</summary>
        public void Put(CacheItem<TCacheValue> item) => PutAsync(item).GetAwaiter().GetResult();

        /// <summary>Gets the item of the region, or null.</summary>
        public CacheItem<TCacheValue> GetCacheItem(string key, string region) => Wait(GetCacheItemAsync(key, region));

        /// <summary>Tells whether the region holds the key.</summary>
        public bool Exists(string key, string region) => Wait(ExistsAsync(key, region));

        /// <summary>Empties the region.</summary>
        public void ClearRegion(string region) => ClearRegionAsync(region).GetAwaiter().GetResult();

        private static T Wait<T>(Task<T> task) => task.GetAwaiter().GetResult();
    }
}
