/*
 * Object attribute whose text depends on SchedulerCompatibility.Base64XmlObjectSerialization. When
 * the flag is set it uses the shared converter's binary-formatter string; otherwise it uses the
 * inherited conversion.
 */
using System;
using CYMENEX.Utils.Serializing;
using CYMENEX.Utils.Serializing.Helpers;

namespace CYMENEX.XtraScheduler.Xml {
    public class SchedulerObjectContextAttribute : ObjectContextAttribute {
        public SchedulerObjectContextAttribute(String name, Object val, Object defaultValue) : base(name, val, defaultValue) {
        }
        public override String ValueToString() {
            if (SchedulerCompatibility.Base64XmlObjectSerialization)
                return SchedulerObjectConverterImplementation.Instance.ObjectToBase64String(Value);
            return base.ValueToString();
        }
    }
}
