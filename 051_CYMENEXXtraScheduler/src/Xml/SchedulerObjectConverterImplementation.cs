/*
 * Shared converter instance that exposes the base class's SerializeWithBinaryFormatter as
 * ObjectToBase64String.
 */
using System;
using CYMENEX.Utils.Serializing.Helpers;
using System.Runtime.Serialization.Formatters.Binary;
using System.Xml;

namespace CYMENEX.XtraScheduler.Xml {
    public class SchedulerObjectConverterImplementation : ObjectConverterImplementation {
        public static readonly SchedulerObjectConverterImplementation Instance = new SchedulerObjectConverterImplementation();

        public String ObjectToBase64String(object val) {
            return SerializeWithBinaryFormatter(val);
        }
    }
}
