/*
 * Saves and loads a hierarchical control's layout as XML through TreeMapXmlSerializer, and checks
 * whether a stream looks like such a layout. Saving and loading both build an XtraObjectInfo list
 * naming the control, and saving appends an extra entry with an empty name and null object.
 * IsValidXml skips whitespace and requires an XML declaration followed by a root element named for
 * the tree map or sunburst serializer. It treats malformed XML as invalid instead of throwing.
 */
using System;
using System.Collections.Generic;
using CYMENEX.TreeMap;
using CYMENEX.Utils;
using CYMENEX.Utils.Serializing;
using System.IO;
using System.Xml;
namespace CYMENEX.XtraTreeMap.Native {
    public static class XtraSerializingHelper {        
        /// <summary>
        /// ThreadStatic gives each thread its own copy of the flag, starting at false, so setting
        /// it on one thread does not affect others.
        /// </summary>
        [ThreadStatic]
        public static bool XtraSerializing;
        static List<XtraObjectInfo> CreateSerializeInfo(InnerHierarchicalControlBase hierarchicalControl, string controlName) {
            return new List<XtraObjectInfo> {
               new XtraObjectInfo(controlName,hierarchicalControl)
            };
        }
        /// <summary>
        /// Turns an XmlException into false, so malformed input ends validation instead of
        /// propagating.
        /// </summary>
        static bool TryReadXml(XmlReader reader) {
            try {
                return reader.Read();
            } catch(XmlException) {
                return false;
            }
        }
        /// <summary>
        /// Reads at least once, then keeps reading while the current node is whitespace; returns
        /// false at end of input or on malformed XML.
        /// </summary>
        static bool TryReadAndOmitWhitespace(XmlReader reader) {
            do {
                if(!TryReadXml(reader)) {
                    return false;
                }
            } while(reader.NodeType == XmlNodeType.Whitespace);
            return true;
        } 
        public static void LoadLayoutFromStream(InnerHierarchicalControlBase hierarchicalControl, Stream stream, string controlName) {
            var info = CreateSerializeInfo(hierarchicalControl, controlName);
            XtraSerializer xtraSerializer = new TreeMapXmlSerializer(controlName);
            xtraSerializer.DeserializeObjects(hierarchicalControl, info.ToArray(), stream, "", null);
        }
        public static void SaveLayoutToStream(InnerHierarchicalControlBase hierarchicalControl, Stream stream, string controlName) {
            List<XtraObjectInfo> info = CreateSerializeInfo(hierarchicalControl, controlName);
            info.Add(new XtraObjectInfo("", null));
            XtraSerializer xtraSerializer = new TreeMapXmlSerializer(controlName);
            xtraSerializer.SerializeObjects(hierarchicalControl, info.ToArray(), stream, "", null);
        }
        /// <summary>
        /// Only the prolog and the root start tag are read, but reading still advances the stream,
        /// so loading from the same stream afterwards needs its position reset.
        /// </summary>
        public static bool IsValidXml(Stream stream) {
            using(XmlReader reader = SafeXml.CreateReader(stream)) {
                if(!TryReadAndOmitWhitespace(reader))
                    return false;
                if(reader.NodeType != XmlNodeType.XmlDeclaration)
                    return false;
                if(!TryReadAndOmitWhitespace(reader))
                    return false;
                // Example: a root named TreeMapXmlSerializer or SunburstXmlSerializer passes. Any
                // other root name, or a comment between the declaration and the root, returns
                // false, because a comment node is not an Element.
                if(reader.NodeType != XmlNodeType.Element || (reader.Name != "TreeMapXmlSerializer" && reader.Name != "SunburstXmlSerializer"))
                    return false;
            }
            return true;
        }
    }
}
