// Stand-in for CacheManager.Core (not served on NuGet): the cache item and its expiration settings.
using System;

namespace CacheManager.Core
{
    /// <summary>How a cache item expires.</summary>
    public enum ExpirationMode
    {
        /// <summary>Take the mode of the cache handle configuration.</summary>
        Default = 0,
        /// <summary>Never expires.</summary>
        None = 1,
        /// <summary>Expires when not accessed for the timeout.</summary>
        Sliding = 2,
        /// <summary>Expires the timeout after creation.</summary>
        Absolute = 3
    }

    /// <summary>A cached value with its key, region and expiration.</summary>
    public class CacheItem<T>
    {
        public CacheItem(string key, string region, T value, ExpirationMode expiration, TimeSpan timeout)
            : this(key, region, value, expiration, timeout, DateTime.UtcNow)
        {
        }

        private CacheItem(string key, string region, T value, ExpirationMode expiration, TimeSpan timeout, DateTime created)
        {
            if (string.IsNullOrWhiteSpace(key)) throw new ArgumentNullException(nameof(key));
            if (value == null) throw new ArgumentNullException(nameof(value));
            Key = key;
            Region = region;
            Value = value;
            ValueType = value.GetType();
            ExpirationMode = expiration;
            ExpirationTimeout = expiration == ExpirationMode.None || expiration == ExpirationMode.Default ? TimeSpan.Zero : timeout;
            CreatedUtc = created;
            LastAccessedUtc = created;
        }

        public string Key { get; }

        public string Region { get; }

        public T Value { get; }

        public Type ValueType { get; }

        public ExpirationMode ExpirationMode { get; }

        public TimeSpan ExpirationTimeout { get; }

        public DateTime CreatedUtc { get; }

        public DateTime LastAccessedUtc { get; set; }

        /// <summary>True once the item's absolute or sliding timeout has passed.</summary>
        public bool IsExpired
        {
            get
            {
                var now = DateTime.UtcNow;
                switch (ExpirationMode)
                {
                    case ExpirationMode.Absolute:
                        return CreatedUtc.Add(ExpirationTimeout) < now;
                    case ExpirationMode.Sliding:
                        return LastAccessedUtc.Add(ExpirationTimeout) < now;
                    default:
                        return false;
                }
            }
        }

        /// <summary>A copy of this item with another creation (and last access) time.</summary>
        public CacheItem<T> WithCreated(DateTime created)
            => new CacheItem<T>(Key, Region, Value, ExpirationMode, ExpirationTimeout, created);
    }
}
