/*
 * Turns the XML of a flat OPC package into PackageFile entries. The package destination sends each
 * part element to a part destination that shares the caller's collection. The part reads its name
 * and content type when it opens, and its xmlData or binaryData child turns the content into a
 * stream. Because that child consumes its element with ReadInnerXml, it pops itself and the part
 * from the importer's destination stack and closes the part directly, which adds the file.
 */
using System;
using System.Text;
using System.IO;
using System.Xml;
using CYMENEX.Data;
using CYMENEX.Office.Utils;
using CYMENEX.Office.Model;
using CYMENEX.Office.Export.OpenXml;
using CYMENEX.Office.Export.XmlUtils;
using CYMENEX.Drawing.Internal;
using CYMENEX.Drawing.Imaging;

namespace CYMENEX.IxriVik.Import.OpenXml
{
	#region FlatOpcPackageDestination
	public class FlatOpcPackageDestination : ElementDestination {
		static ElementHandlerTable CreateElementHandlerTable() {
			ElementHandlerTable table = new ElementHandlerTable();
			table.Add("part", OnPackagePart);
			return table;
		}
		static readonly ElementHandlerTable handlerTable = CreateElementHandlerTable();
		readonly PackageFileCollection packageFiles;
		public FlatOpcPackageDestination(FlatOpcImporter importer, PackageFileCollection packageFiles)
			: base(importer) {
			this.packageFiles = packageFiles;
		}
		protected internal override ElementHandlerTable ElementHandlerTable { get { return handlerTable; } }
	   
		/// <summary>
		/// PeekDestination returns the top of the destination stack, which must be this package
		/// destination when a part handler runs; any other type there makes the cast throw.
		/// </summary>
		static FlatOpcPackageDestination GetThis(WordProcessingMLBaseImporter importer) {
			return (FlatOpcPackageDestination)importer.PeekDestination();
		}
		protected static Destination OnPackagePart(WordProcessingMLBaseImporter importer, XmlReader reader) {
			return new FlatOpcPackagePartDestination((FlatOpcImporter)importer, GetThis(importer).packageFiles);
		}
	}
	#endregion
	#region FlatOpcPackagePartDestination
	public class FlatOpcPackagePartDestination : ElementDestination {
		static ElementHandlerTable CreateElementHandlerTable() {
			ElementHandlerTable table = new ElementHandlerTable();
			table.Add("xmlData", OnXmlData);
			table.Add("binaryData", OnBinaryData);
			return table;
		}
		static readonly ElementHandlerTable handlerTable = CreateElementHandlerTable();
		readonly PackageFileCollection packageFiles;
		string fileName;
		string contentType;
		public FlatOpcPackagePartDestination(FlatOpcImporter importer, PackageFileCollection packageFiles)
			: base(importer) {
			this.packageFiles = packageFiles;
		}
		protected internal override ElementHandlerTable ElementHandlerTable { get { return handlerTable; } }
		public Stream Content { get; set; }
		/// <summary>
		/// Both attributes are read in the package namespace; an attribute without that namespace
		/// comes back as null.
		/// </summary>
		public override void ProcessElementOpen(System.Xml.XmlReader reader) {
			this.fileName = reader.GetAttribute("name", FlatOpcImporter.PackageNamespaceConst);
			this.contentType = reader.GetAttribute("contentType", FlatOpcImporter.PackageNamespaceConst);
		}
		/// <summary>
		/// A part with no name or no content is dropped without error. One leading slash is
		/// removed, so "/word/document.xml" is stored as "word/document.xml", and the stream length
		/// is cast to int.
		/// </summary>
		public override void ProcessElementClose(XmlReader reader) {
			if (String.IsNullOrEmpty(this.fileName))
				return;
			if (Content == null)
				return;
			if (this.fileName[0] == '/')
				this.fileName = this.fileName.Substring(1);
			PackageFile file = new PackageFile(this.fileName, this.Content, (int)this.Content.Length);
			this.packageFiles.Add(file);
		}
		static FlatOpcPackagePartDestination GetThis(WordProcessingMLBaseImporter importer) {
			return (FlatOpcPackagePartDestination)importer.PeekDestination();
		}
		protected static Destination OnXmlData(WordProcessingMLBaseImporter importer, XmlReader reader) {
			return new FlatOpcPackagePartXmlDataDestination((FlatOpcImporter)importer, GetThis(importer));
		}
		protected static Destination OnBinaryData(WordProcessingMLBaseImporter importer, XmlReader reader) {
			return new FlatOpcPackagePartBinaryDataDestination((FlatOpcImporter)importer, GetThis(importer));
		}
	}
	#endregion
	#region FlatOpcPackagePartXmlDataDestination
	public class FlatOpcPackagePartXmlDataDestination : LeafElementDestination {
		readonly FlatOpcPackagePartDestination part;
		public FlatOpcPackagePartXmlDataDestination(FlatOpcImporter importer, FlatOpcPackagePartDestination part)
			: base(importer) {
			this.part = part;
		}
		public override void ProcessElementOpen(System.Xml.XmlReader reader) {
			// ReadInnerXml returns the inner markup and moves the reader past this element's end
			// tag, and the text is stored as UTF-8 bytes.
			string innerXml = reader.ReadInnerXml();
			MemoryStream stream = new MemoryStream(System.Text.Encoding.UTF8.GetBytes(innerXml));
			this.part.Content = stream;
			// The first pop removes this destination and the second returns the part beneath it;
			// this relies on nothing else having been pushed in between.
			Importer.PopDestination();
			FlatOpcPackagePartDestination destination = (FlatOpcPackagePartDestination)Importer.PopDestination();
			destination.ProcessElementClose(reader);
		}
	}
	#endregion
	#region FlatOpcPackagePartBinaryDataDestination
	public class FlatOpcPackagePartBinaryDataDestination : LeafElementDestination {
		readonly FlatOpcPackagePartDestination part;
		public FlatOpcPackagePartBinaryDataDestination(FlatOpcImporter importer, FlatOpcPackagePartDestination part)
			: base(importer) {
			this.part = part;
		}
		public override void ProcessElementOpen(System.Xml.XmlReader reader) {
			// The inner text is decoded from base64; text that is not valid base64 makes
			// Convert.FromBase64String throw a FormatException.
			string innerXml = reader.ReadInnerXml();
			MemoryStream stream = new MemoryStream(Convert.FromBase64String(innerXml));
			this.part.Content = stream;
			// Closing works as for xmlData: pop this destination, pop the part, then close the
			// part so its file is added to the collection.
			Importer.PopDestination();
			FlatOpcPackagePartDestination destination = (FlatOpcPackagePartDestination)Importer.PopDestination();
			destination.ProcessElementClose(reader);
		}
	}
	#endregion
}
