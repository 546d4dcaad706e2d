/*
 * Serializes objects into compact JSON for use in HTML pages, escaping characters that HTML treats
 * specially. Two nested converters change the output: DateTime values become JavaScript Date
 * constructor expressions written raw, and KeyValuePair values become one-property objects. Both
 * converters only write; reading with either one throws NotSupportedException.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace CYMENEX.AspNetCore.RichEdit.Internal
{
    static class JsonUtils 
    {
        public static string SafeSerialize(object obj) 
        {
            return JsonConvert.SerializeObject(obj, new JsonSerializerSettings()
            {
                StringEscapeHandling = StringEscapeHandling.EscapeHtml,
                Formatting = Formatting.None,
                Converters = new List<JsonConverter>() { new OurDateConverter(), new KeyValuePairConverter() }
            });
        }

        class OurDateConverter : JsonConverter
        {
            public override bool CanConvert(Type objectType)
            {
                return objectType == typeof(DateTime);
            }
            public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
            {
                throw new NotSupportedException();
            }

            public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
            {
                DateTime d = (DateTime)value;
                // Months are shifted down by one because JavaScript Date months start at zero, so
                // March (3) is written as 2.
                List<int> parts = new List<int>(7) {
                    d.Year, d.Month - 1, d.Day
                };
                // Time parts are added only when the value is not exactly midnight. A value with a
                // time of 14:30 gives seven arguments, and a bare date gives three.
                if (d != d.Date)
                {
                    parts.Add(d.Hour);
                    parts.Add(d.Minute);
                    parts.Add(d.Second);
                    parts.Add(d.Millisecond);
                }
                // Writing the value raw leaves the expression unquoted, so the output is script
                // rather than a JSON string.
                writer.WriteRawValue("new Date(" + String.Join(", ", parts) + ")");
            }
        }

        class KeyValuePairConverter : JsonConverter
        {
            public override bool CanConvert(Type objectType)
            {
                return objectType.IsGenericType && objectType.GetGenericTypeDefinition() == typeof(KeyValuePair<,>);
            }

            public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
            {
                throw new NotSupportedException();
            }

            public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
            {
                Type valueType = value.GetType();
                // Key and Value are read by reflection because the generic type arguments are not
                // known here.
                object key = valueType.GetProperty("Key").GetValue(value, null);
                object val = valueType.GetProperty("Value").GetValue(value, null);
                writer.WriteStartObject();
                // The key's text becomes the property name and the value is written as its string
                // form, so the pair (1, true) gives {"1":"True"}.
                writer.WritePropertyName(key.ToString());
                writer.WriteValue(val.ToString());
                writer.WriteEndObject();
            }
        }
    }
}
