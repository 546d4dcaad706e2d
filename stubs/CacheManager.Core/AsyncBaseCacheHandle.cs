// Stand-in for CacheManager.Core (not served on NuGet): the base of asynchronous cache handles.
// The public operations check the arguments and call the handle's internal members.
using System;
using System.Threading;
using System.Threading.Tasks;
using CacheManager.Core.Logging;
using CacheManager.Core.Utility;

namespace CacheManager.Core.Internal
{
    public abstract class AsyncBaseCacheHandle<TCacheValue> : IDisposable
    {
        private Task _initialization;

        protected AsyncBaseCacheHandle(ICacheManagerConfiguration managerConfiguration, CacheHandleConfiguration configuration)
        {
            Guard.NotNull(managerConfiguration, nameof(managerConfiguration));
            Guard.NotNull(configuration, nameof(configuration));
        }

        /// <summary>Raised when the handle itself finds an item gone (e.g. expired).</summary>
        public event EventHandler<CacheItemRemovedEventArgs> OnCacheSpecificRemove;

        public virtual bool IsDistributedCache => false;

        protected bool Disposed { get; private set; }

        protected abstract ILogger Logger { get; }

        public async Task<bool> AddAsync(CacheItem<TCacheValue> item)
        {
            Guard.NotNull(item, nameof(item));
            await InitializeAsync().ConfigureAwait(false);
            return await AddInternalPreparedAsync(item).ConfigureAwait(false);
        }

        public async Task PutAsync(CacheItem<TCacheValue> item)
        {
            Guard.NotNull(item, nameof(item));
            await InitializeAsync().ConfigureAwait(false);
            await PutInternalPreparedAsync(item).ConfigureAwait(false);
        }

        public async Task<CacheItem<TCacheValue>> GetCacheItemAsync(string key, string region)
        {
            Guard.NotNullOrWhiteSpace(key, nameof(key));
            Guard.NotNullOrWhiteSpace(region, nameof(region));
            await InitializeAsync().ConfigureAwait(false);
            return await GetCacheItemInternalAsync(key, region).ConfigureAwait(false);
        }

        public async Task<bool> RemoveAsync(string key, string region)
        {
            Guard.NotNullOrWhiteSpace(key, nameof(key));
            Guard.NotNullOrWhiteSpace(region, nameof(region));
            await InitializeAsync().ConfigureAwait(false);
            return await RemoveInternalAsync(key, region).ConfigureAwait(false);
        }

        public abstract Task ClearAsync();

        public abstract Task ClearRegionAsync(string region);

        public abstract Task<bool> ExistsAsync(string key);

        public abstract Task<bool> ExistsAsync(string key, string region);

        public abstract Task<int> GetCountAsync();

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposeManaged)
        {
            if (Disposed)
                return;
            if (disposeManaged)
                CleanUpManagedResources();
            Disposed = true;
        }

        protected virtual void CleanUpManagedResources()
        {
        }

        /// <summary>Runs once, before the first operation.</summary>
        protected abstract Task InternalInitializeAsync();

        protected abstract Task<bool> AddInternalPreparedAsync(CacheItem<TCacheValue> item);

        protected abstract Task PutInternalPreparedAsync(CacheItem<TCacheValue> item);

        protected abstract Task<CacheItem<TCacheValue>> GetCacheItemInternalAsync(string key);

        protected abstract Task<CacheItem<TCacheValue>> GetCacheItemInternalAsync(string key, string region);

        protected abstract Task<bool> RemoveInternalAsync(string key);

        protected abstract Task<bool> RemoveInternalAsync(string key, string region);

        /// <summary>Reports an item that the handle found removed, e.g. expired.</summary>
        protected Task TriggerCacheSpecificRemoveAsync(string key, string region, CacheItemRemovedReason reason, object value)
        {
            // Key and value are dropped: the event data of this stub holds only region and reason,
            // while CacheManager's CacheItemRemovedEventArgs also carries the key and value.
            OnCacheSpecificRemove?.Invoke(this, new CacheItemRemovedEventArgs(region, reason));
            return Task.CompletedTask;
        }

        private Task InitializeAsync()
        {
            if (Disposed)
                throw new ObjectDisposedException(GetType().FullName);
            return LazyInitializer.EnsureInitialized(ref _initialization, InternalInitializeAsync);
        }
    }
}
