using System.Text.Json;

namespace Allabex.Core.Serialization.Json
{
    public static class JsonSerializationExtensions
    {
        /// <summary>
        /// The object's public properties as JSON text.
        /// </summary>
        public static string JsonSerialize<T>(this T value)
        {
            return JsonSerializer.Serialize(value);
        }
    }
}
