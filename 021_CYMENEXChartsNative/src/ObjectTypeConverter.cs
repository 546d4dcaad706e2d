/*
 * TypeConverter that edits object-valued properties as plain text. Strings pass through, empty
 * text becomes null, and null shows as an empty string.
 */
using System;
using System.ComponentModel;
using System.Globalization;

namespace CYMENEX.Charts.Native {
    public class ObjectTypeConverter : TypeConverter {
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType) {
            return (sourceType == typeof(string)) || base.CanConvertFrom(context, sourceType);
        }
        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value) {
            // The string is kept as it is and not parsed into any other type.
            if (value is string)
                return ObjectToStringConversion.StringToObject((string)value);
            return base.ConvertFrom(context, culture, value);
        }
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType) {
            if (destinationType == typeof(string))
                return ObjectToStringConversion.ObjectToString(value);
            // Other source or destination types fall back to the base TypeConverter.
            return base.ConvertTo(context, culture, value, destinationType);
        }
    } 
}
