using System;
using CacheManager.Core.Internal;
using CacheManager.Core.Utility;

namespace CacheManager.Tarantool
{
    /// <summary>
    /// Converts a cache value of type <typeparamref name="T"/> that Tarantool stores as it is.
    /// </summary>
    /// <typeparam name="T">The value type.</typeparam>
    public interface ITarantoolValueConverter<T>
    {
        /// <summary>Gets the value to store.</summary>
        T ToTarantoolValue(T value);

        /// <summary>Gets the cache value from the stored one.</summary>
        T FromTarantoolValue(T value);
    }

    /// <summary>
    /// Converts cache values for storage in Tarantool: strings are stored as they are; any other
    /// value is stored as the bytes of the cache serializer.
    /// </summary>
    public class TarantoolValueConverter : ITarantoolValueConverter<string>
    {
        private readonly ICacheSerializer _serializer;

        /// <summary>
        /// Initializes a new instance of the <see cref="TarantoolValueConverter"/> class.
        /// </summary>
        /// <param name="serializer">The cache serializer.</param>
        public TarantoolValueConverter(ICacheSerializer serializer)
        {
            Guard.NotNull(serializer, nameof(serializer));
            _serializer = serializer;
        }

        /// <summary>Serializes the value.</summary>
        public byte[] ToTarantoolValue<T>(T value) => _serializer.Serialize(value);

        /// <summary>Deserializes stored bytes into a value of the named type.</summary>
        /// <param name="value">The stored bytes.</param>
        /// <param name="valueType">The assembly qualified name of the value type.</param>
        public object FromTarantoolValue(byte[] value, string valueType)
            => _serializer.Deserialize(value, Type.GetType(valueType, true));

        string ITarantoolValueConverter<string>.ToTarantoolValue(string value) => value;

        string ITarantoolValueConverter<string>.FromTarantoolValue(string value) => value;
    }
}
