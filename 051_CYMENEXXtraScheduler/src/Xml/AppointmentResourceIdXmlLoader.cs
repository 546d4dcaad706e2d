/*
 * Reads one resource id back from a ResourceId element. The Type attribute decides how the Value
 * attribute is converted.
 */
using System;
using CYMENEX.Data.Internal;
using CYMENEX.Utils.Serializing;
using CYMENEX.Utils.Serializing.Helpers;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Xml;

namespace CYMENEX.XtraScheduler.Xml {
    public class AppointmentResourceIdXmlLoader : ObjectXmlLoader {

        /// <summary>
        /// These are extra types, keyed by full type name, that the Type attribute may name besides
        /// those SafeTypeResolver accepts on its own.
        /// </summary>
        internal static readonly ConcurrentDictionary<String, Type> whiteListTypes = new ConcurrentDictionary<string, Type>(new KeyValuePair<string, Type>[] {
            new KeyValuePair<string, Type>(typeof(RecurrenceType).FullName, typeof(RecurrenceType)),
            new KeyValuePair<string, Type>(typeof(RecurrenceRange).FullName, typeof(RecurrenceRange)),
            new KeyValuePair<string, Type>(typeof(WeekOfMonth).FullName, typeof(WeekOfMonth)),
            new KeyValuePair<string, Type>(typeof(WeekDays).FullName, typeof(WeekDays))
        });

        public AppointmentResourceIdXmlLoader(XmlNode root) : base(root) {
        }
        public override object ObjectFromXml() {
            Boolean ignoreCase = false;
            String typeName = ReadAttributeAsString("Type", String.Empty);
            // With no Type attribute, Value is read as a plain object with a null default. This
            // matches elements written in the base64 format, which carry only Value.
            if(String.IsNullOrEmpty(typeName)) {
                return ReadAttributeAsObject("Value", typeof(object), null);
            }
            // The empty-id marker maps to the shared EmptyResourceId.Id instance, not to a newly
            // converted value.
            if(typeName == "CYMENEX.XtraScheduler.Native.EmptyResourceId")
                return EmptyResourceId.Id;

            // ignoreCase is false, so the type name must match exactly, including case.
            Type type = SafeTypeResolver.GetPrimitiveOrTrustedType(
                typeName, whiteListTypes, ignoreCase);

            // An unresolved type gives null, which the collection loader then skips.
            return type == null ? null : ObjectConverter.StringToObject(ReadAttributeAsString("Value", String.Empty), type);
        }
    }
}
