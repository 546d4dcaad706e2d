/*
 * Serializes a Visibility value as a JSON boolean, where Visible writes true and any other value
 * writes false. Reading does no conversion: it ignores the reader and returns false.
 */
using Newtonsoft.Json;
using System;

namespace CYMENEX.AspNetCore.RichEdit.Internal
{
    public class BookmarkVisibilityConverter : JsonConverter
    {
        public override bool CanConvert(Type objectType)
        {
            return objectType == typeof(Visibility);
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            Visibility bookmarkVisibility = (Visibility)value;
            writer.WriteValue(bookmarkVisibility == Visibility.Visible);
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            return false;
        }
    }
}
