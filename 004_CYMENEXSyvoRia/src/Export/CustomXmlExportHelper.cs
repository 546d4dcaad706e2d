/*
 * Builds custom XML data entries for export, each pairing a stream name with one in-memory writer
 * holding the raw item bytes and another holding a generated datastore properties document.
 * ExportCustomXmlData fills the item writer, then calls WriteProperties, then appends the entry to
 * the caller's list. Neither writer is closed here, so both stay open inside the entry.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace CYMENEX.SyvoRia.Export {
    public class CustomXmlDataEntry {
        public string StreamName { get; set; }
        public BinaryWriter ItemData { get; set; }
        public BinaryWriter Properties { get; set; }
    }
    static class CustomXmlExportHelper {
        public static void ExportCustomXmlData(List<CustomXmlDataEntry> customXmlDataEntries, string name, byte[] data) {
            CustomXmlDataEntry entry = new CustomXmlDataEntry();
            entry.StreamName = name;
            // The stream is sized to the data up front, and null data throws here before any entry
            // is added.
            MemoryStream stream = new MemoryStream(data.Length);
            entry.ItemData = new BinaryWriter(stream);
#pragma warning disable BDA4002 // Resources should be disposed. ItemData will be disposed when CustomXmlData storage is being disposed.
            // Writing a byte array puts the bytes with no length prefix.
            entry.ItemData.Write(data);
#pragma warning restore BDA4002 // Resources should be disposed. ItemData will be disposed when CustomXmlData storage is being disposed.
            WriteProperties(entry);
            // The entry reaches the list only after both writers are filled.
            customXmlDataEntries.Add(entry);
        }

        static void WriteProperties(CustomXmlDataEntry entry) {
            // A fresh braced GUID on each call gives every entry a distinct itemID.
            string guid = Guid.NewGuid().ToString("B");
            string xmlProperties = string.Format(@"<?xml version=""1.0"" encoding=""UTF-8"" standalone=""no""?>" +
                                                "<ds:datastoreItem ds:itemID=\"{0}\" xmlns:ds=\"http://schemas.openxmlformats.org/officeDocument/2006/customXml\">" +
                                                    "\t<ds:schemaRefs/>" +
                                                 "</ds:datastoreItem>", guid);

            MemoryStream stream = new MemoryStream();
#pragma warning disable BDA4002 // Resources should be disposed. Properties will be disposed when CustomXmlData storage is being disposed.
            entry.Properties = new BinaryWriter(stream);

            // Writing the characters puts the UTF-8 bytes with no length prefix, so the
            // stream is plain XML text.
            entry.Properties.Write(xmlProperties.ToCharArray());
#pragma warning restore BDA4002 // Resources should be disposed. Properties will be disposed when CustomXmlData storage is being disposed.
        }
    }
}
