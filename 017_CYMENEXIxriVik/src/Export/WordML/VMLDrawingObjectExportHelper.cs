/*
 * Writes pictures, OLE objects and ActiveX controls into an OpenXML package using VML markup. The
 * root tag is "object" when the run holds an object and "pict" otherwise. Images become an
 * imagedata element whose r:id comes from the exporter's image export. An ActiveX control gets a
 * relationship id and a numeric id, is recorded in the exporter's tables, and gets its own
 * activeXN.xml part. A visitor then fills that part with property-bag entries, or with a binary
 * part and a matching rels part.
 */
using CYMENEX.Office.Drawing;
using CYMENEX.Office.Utils;
using CYMENEX.Utils.Zip;
using CYMENEX.IxriVik.Export.OpenXml;
using CYMENEX.IxriVik.Model;
using System.Collections.Generic;
using System.IO;
using System.Xml;
namespace CYMENEX.IxriVik.Export.WordML {
	#region VMLDrawingObjectExportHelper
	public class VMLDrawingObjectExportHelper : WordMLEmbeddedObjectExportHelperBase {
		public VMLDrawingObjectExportHelper(OpenXmlExporter exporter, bool containsObject)
			: base(exporter, false) {
			this.containsObject = containsObject;
		}
		bool containsObject;
		bool ContainsObject { get { return containsObject; } }
		OpenXmlExporter Exporter { get { return (OpenXmlExporter)base.Exporter; } }
		protected override string RootTag {
			get {
				if (ContainsObject)
					return "object";
				else
					return "pict";
			}
		}
		/// <summary>
		/// The returned string is written as the r:id of imagedata.
		/// </summary>
		protected override string GetImagePath(OfficeImage image) {
			return Exporter.ExportImageData(image);
		}
		protected override void ProcessImageData(string imagePath, DrawingBlipFill blipFill) {
			// The r:id, title, luminance effect and source rectangle are all written inside the
			// imagedata element.
			WriteInsideVMLGroup("imagedata", delegate {
				Exporter.DocumentContentWriter.WriteAttributeString("r", "id", "http://schemas.openxmlformats.org/officeDocument/2006/relationships", imagePath);
				Exporter.WriteOfficeAttributeString("title");
				ProcessLuminanceEffect(blipFill.Blip.Effects);
				ProcessSourceRect(blipFill.SourceRectangle);
			});
		}
		protected override void ExportOleObjectRelsId(IOleObject oleObject) {
			Exporter.ExportEmbeddedObjectData(oleObject);
		}
		protected override void ExportActiveXContent(IActiveX activeX) {
			// The new relationship id goes on the current element as r:id, and it is also the key
			// that links that element to the control part.
			string documentRelationId = Exporter.CalcDocumentRelationId();
			Exporter.WriteStringAttr("r", "id", "http://schemas.openxmlformats.org/officeDocument/2006/relationships", documentRelationId);
			// One numeric id names both activeXN.xml and, for embedded content, activeXN.bin,
			// which keeps the paired parts matched.
			int id = Exporter.ActiveXIdManager.GetId();
			string newItemName = "activeX/activeX" + id + ".xml";
			// The relation table stores the target relative to the word folder, while
			// ActiveXFileNames stores the absolute part name.
			Exporter.ActiveXRelationsTable[documentRelationId] = newItemName;
			Exporter.ActiveXFileNames.Add("/word/activeX/activeX" + id + ".xml");
			CompressedStream compressedStream = Exporter.CreateCompressedXmlContent(delegate(XmlWriter writer) {
				writer.WriteStartElement("ax", "ocx", "http://schemas.microsoft.com/office/2006/activeX");
				// The finally block writes the ocx end element even if writing the content throws.
				try {
					writer.WriteAttributeString("ax", "classid", "http://schemas.microsoft.com/office/2006/activeX", "{" + activeX.ClassId + "}");
					writer.WriteAttributeString("ax", "persistence", "http://schemas.microsoft.com/office/2006/activeX", GetPersistence(activeX.Content.PersistenceType));
					ActiveXContentWriter activeXContentExporter = new ActiveXContentWriter(Exporter, writer, id);
					activeX.Content.Accept(activeXContentExporter);
				}
				finally {
					writer.WriteEndElement();
				}
			});
			Exporter.AddCompressedPackageContent("word/activeX/activeX" + id + ".xml", string.Empty, compressedStream);
		}
		/// <summary>
		/// Maps the four persistence types to their attribute strings; any other value goes to
		/// ThrowInternalException.
		/// </summary>
		string GetPersistence(PersistenceType persistenceType) {
			switch (persistenceType) {
				case PersistenceType.PersistPropertyBag:
					return "persistPropertyBag";
				case PersistenceType.PersistStorage:
					return "persistStorage";
				case PersistenceType.PersistStream:
					return "persistStream";
				case PersistenceType.PersistStreamInit:
					return "persistStreamInit";
			}
			Exceptions.ThrowInternalException();
			return null;
		}
	}
	#endregion
	#region ActiveXContentWriter
	/// <summary>
	/// A visitor over ActiveX content. Storage and stream-init content share the binary path, and
	/// property-bag content becomes ocxPr elements.
	/// </summary>
	public class ActiveXContentWriter : IActiveXContentVisitor {
		public ActiveXContentWriter(OpenXmlExporter exporter, XmlWriter writer, int id) {
			this.Exporter = exporter;
			this.XmlWriter = writer;
			this.Id = id;
		}
		OpenXmlExporter Exporter { get; set; }
		XmlWriter XmlWriter { get; set; }
		int Id { get; set; }
		#region IActiveXContentVisitor Members
		public void Visit(StorageActiveXContent storageActiveXContent) {
			WriteEmbeddedContentCore(storageActiveXContent);
		}
		public void Visit(StreamInitActiveXContent streamInitActiveXContent) {
			WriteEmbeddedContentCore(streamInitActiveXContent);
		}
		/// <summary>
		/// Writes one ocxPr element per property, in enumeration order. An empty bag writes none.
		/// </summary>
		public void Visit(PropertyBagActiveXContent propertyBagActiveXContent) {
			foreach (KeyValuePair<string, string> keyValuePair in propertyBagActiveXContent.Properties) {
				XmlWriter.WriteStartElement("ax", "ocxPr", "http://schemas.microsoft.com/office/2006/activeX");
				try {
					XmlWriter.WriteAttributeString("ax", "name", "http://schemas.microsoft.com/office/2006/activeX", keyValuePair.Key);
					XmlWriter.WriteAttributeString("ax", "value", "http://schemas.microsoft.com/office/2006/activeX", keyValuePair.Value);
				}
				finally {
					XmlWriter.WriteEndElement();
				}
			}
		}
		#endregion
		/// <summary>
		/// Writes r:id "rId1" on the ocx element, stores the raw data as activeXN.bin, and writes
		/// activeXN.xml.rels. That rels part holds one relationship, rId1, targeting only the file
		/// name. For Id 3 this gives word/activeX/activeX3.bin and
		/// word/activeX/_rels/activeX3.xml.rels with target "activeX3.bin". The fixed "rId1" does
		/// not clash between controls because each control has its own rels part.
		/// </summary>
		void WriteEmbeddedContentCore(ActiveXEmbeddedContent embeddedContent) {
			XmlWriter.WriteAttributeString("r", "id", "http://schemas.openxmlformats.org/officeDocument/2006/relationships", "rId1");
			Exporter.ActiveXFileNames.Add("/word/activeX/activeX" + Id + ".bin");
			string binFileName = "word/activeX/activeX" + Id + ".bin";
			Exporter.AddPackageContent(binFileName, OpenXmlExporter.ActiveXControlBinaryContentType, embeddedContent.RawData);
			string itemName = "word/activeX/_rels/activeX" + Id + ".xml.rels";
			CompressedStream compressedStream = Exporter.CreateCompressedXmlContent(delegate(XmlWriter writer) {
				writer.WriteStartElement("Relationships", "http://schemas.openxmlformats.org/package/2006/relationships");
				try {
					writer.WriteStartElement("Relationship");
					try {
						writer.WriteAttributeString("Id", "rId1");
						writer.WriteAttributeString("Type", "http://schemas.microsoft.com/office/2006/relationships/activeXControlBinary");
						writer.WriteAttributeString("Target", Path.GetFileName(binFileName));
					}
					finally {
						writer.WriteEndElement();
					}
				}
				finally {
					writer.WriteEndElement();
				}
			});
			Exporter.AddCompressedPackageContent(itemName, string.Empty, compressedStream);
		}
	}
	#endregion
}
