// Stand-in for CacheManager.Core (not served on NuGet): serializer contract, removal reasons and
// the marker for handles that need a serializer.
using System;

namespace CacheManager.Core.Internal
{
    /// <summary>Turns cache values into bytes and back.</summary>
    public interface ICacheSerializer
    {
        byte[] Serialize<T>(T value);

        object Deserialize(byte[] data, Type target);
    }

    /// <summary>Why an item left a cache handle.</summary>
    public enum CacheItemRemovedReason
    {
        Expired
    }

    /// <summary>Marks a cache handle that must be given an <see cref="ICacheSerializer"/>.</summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = true)]
    public sealed class RequiresSerializerAttribute : Attribute
    {
    }

    /// <summary>Data of <see cref="AsyncBaseCacheHandle{TCacheValue}.OnCacheSpecificRemove"/>.</summary>
    public class CacheItemRemovedEventArgs : EventArgs
    {
        public CacheItemRemovedEventArgs(string region, CacheItemRemovedReason reason)
        {
            Region = region;
            Reason = reason;
        }

        public string Region { get; }

        public CacheItemRemovedReason Reason { get; }
    }
}
