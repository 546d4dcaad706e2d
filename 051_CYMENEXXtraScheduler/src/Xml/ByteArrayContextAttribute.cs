/*
 * Attribute item holding a byte array. Because of the as cast, any value that is not a byte array
 * reaches ObjectConverter.ObjectToString as null.
 */
using System;
using CYMENEX.Utils.Serializing;
using CYMENEX.Utils.Serializing.Helpers;

namespace CYMENEX.XtraScheduler.Xml {
    public class ByteArrayContextAttribute : XmlContextItem {
        public ByteArrayContextAttribute(String name, Byte[] val, Byte[] defaultValue)
            : base(name, val, defaultValue) {
        }
        public override String ValueToString() {
            return ObjectConverter.ObjectToString(Value as Byte[]);
        }
    }
}
