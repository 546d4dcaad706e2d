/*
 * Serializes each custom XML part and its properties into in-memory buffers, then writes each pair
 * as Item and Properties streams under its own numbered storage in a structured storage file.
 * ExportCustomXmlParts must run before WriteCustomXmlParts, because the writer only walks the
 * entry list that the export step fills. The buffers stay open until Dispose releases them. After
 * Dispose the list is null, so this object cannot be used again.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using CYMENEX.Office;
using CYMENEX.Utils;
using CYMENEX.Utils.StructuredStorage.Writer;
using CYMENEX.IxriVik.Import.Doc;
using CYMENEX.IxriVik.Model;
namespace CYMENEX.IxriVik.Export.Doc
{
    class DocCustomXmlExporter : IDisposable
	{
        private class CustomXmlDataEntry
        {
            public string StreamName { get; set; }
            public BinaryWriter Item { get; set; }
            public BinaryWriter Properties { get; set; }
        }

		List<CustomXmlDataEntry> entries = new List<CustomXmlDataEntry>();

		internal void ExportCustomXmlParts(CustomXmlPartCollection customXmlParts)
		{
			foreach (CustomXmlPart customXmlPart in customXmlParts)
				AddCustomXmlDataEntry(customXmlPart);
		}

		void AddCustomXmlDataEntry(CustomXmlPart customXmlPart)
		{
            CustomXmlDataEntry entry = new CustomXmlDataEntry();
			// Names follow insertion order, so the first part becomes "cxmlds0" and the second
			// "cxmlds1", which keeps storage names unique within one exporter.
			entry.StreamName = $"cxmlds{entries.Count}";
			entry.Item = CreateBinaryWriter(customXmlPart.CustomXmlPartDocument);
			entry.Properties = CreateBinaryWriter(SafeXml.CreateDocument(customXmlPart.Properties));
			entries.Add(entry);
		}

		/// <summary>
		/// Saves the document to a temporary stream and copies its bytes into a new memory stream.
		/// The returned writer wraps that new stream, so it outlives the using block; this class
		/// owns it and disposes it in Dispose.
		/// </summary>
		BinaryWriter CreateBinaryWriter(XmlDocument doc)
		{
			using (MemoryStream outputStream = new MemoryStream())
			{
				XmlWriter xmlWriter = XmlWriter.Create(outputStream, XmlBasedExporterUtils.Instance.CreateDefaultXmlWriterSettings());
				doc.Save(xmlWriter);
				// The capacity is the exact serialized length, and after the write the stream is
				// left positioned at the end of the data.
				MemoryStream contentStream = new MemoryStream((int)outputStream.Length);
				BinaryWriter contentWriter = new BinaryWriter(contentStream);
				contentWriter.Write(outputStream.ToArray());
				return contentWriter;
			}
		}

		internal void WriteCustomXmlParts(StructuredStorageWriter writer)
		{
            foreach (CustomXmlDataEntry entry in entries)
			{
				// Produces paths such as storage name + "\cxmlds0\Item", with the matching
				// Properties stream next to it.
				writer.AddStreamDirectoryEntry(DocumentStreams.CustomXmlDataStorageName + "\\" + entry.StreamName + "\\Item", entry.Item);
				writer.AddStreamDirectoryEntry(DocumentStreams.CustomXmlDataStorageName + "\\" + entry.StreamName + "\\Properties", entry.Properties);
			}
		}

		#region IDisposable Members
		public void Dispose()
		{
			for (int i = 0; i < entries.Count; i++)
			{
                CustomXmlDataEntry entry = entries[i];
				entry.Item.Dispose();
				entry.Item = null;
				entry.Properties.Dispose();
				entry.Properties = null;
			}
			entries = null;
		}
		#endregion
	}
}
