using Newtonsoft.Json;
using System;

namespace CYMENEX.AspNetCore.RichEdit
{
    /// <summary>
    /// Writes the wrapped text raw, so the output is a script expression rather than a quoted JSON
    /// string. Reading is not supported.
    /// </summary>
    internal class JSConverter : JsonConverter
    {
        public override bool CanConvert(Type objectType)
        {
            return objectType == typeof(JS);
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            throw new NotSupportedException();
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            writer.WriteRawValue(((JS)value).Value);
        }
    }

    [JsonConverter(typeof(JSConverter))]
    public struct JS
    {
        public readonly string Value;
        public JS(string value)
        {
            Value = value;
        }
        public override string ToString()
        {
            // Value is null for default(JS). ToString then returns null instead of throwing.
            return Value?.ToString();
        }

        /// <summary>
        /// Written unquoted, so it serializes as JavaScript undefined.
        /// </summary>
        public static readonly JS Undefined = new JS("undefined");
    }
}
