/*
 * Reads an embedded picture element whose "name" attribute in the WordML namespace acts as its
 * key. Its base64 text is decoded into an image, and the image's native root is stored in the
 * importer's PicturesTable under that key. Open must run before text, since ProcessText uses the
 * key saved there.
 */
using System;
using System.Xml;
using CYMENEX.Common;
using CYMENEX.IxriVik.Export.OpenXml;
using CYMENEX.IxriVik.Import.OpenXml;
using System.IO;

namespace CYMENEX.IxriVik.Import.WordML {
	#region WordMLPictureDataDestination
	public class WordMLPictureDataDestination : LeafElementDestination {
		string pictureUrl;
		public WordMLPictureDataDestination(WordProcessingMLBaseImporter importer)
			: base(importer) {
		}
		#region Properties
		public new WordMLImporter Importer { get { return (WordMLImporter)base.Importer; } }
		#endregion
		public override void ProcessElementOpen(XmlReader reader) {
			// When the attribute is missing or empty, pictureUrl keeps its previous value.
			string name = reader.GetAttribute("name", Importer.WordProcessingNamespaceConst);
			if (String.IsNullOrEmpty(name))
				return;
			pictureUrl = name;
		}
		public override bool ProcessText(XmlReader reader) {
			// Only the first picture stored under a given name is kept; later data with the same
			// name is ignored.
			if (Importer.PicturesTable.ContainsKey(pictureUrl))
				return true;
			// When the document does not allow inline pictures, the data is dropped and nothing is
			// stored.
			if (!Importer.DocumentModel.DocumentCapabilities.InlinePicturesAllowed)
				return true;
			if (reader.CanReadBinaryContent) {
				MemoryStream data = GetStream(reader);
				if (data != null)
					Importer.PicturesTable.Add(pictureUrl, DocumentModel.CreateImage(data).NativeRootImage);
				// This branch returns false while the others return true; ReadContentAsBase64 has
				// already consumed the text.
				return false; 
			} else {
				// Fallback when the reader cannot stream binary: the whole text is decoded at
				// once, and empty text stores nothing.
				string value = reader.Value;
				if (!String.IsNullOrEmpty(value))
					Importer.PicturesTable.Add(pictureUrl, DocumentModel.CreateImage(new MemoryStream(Convert.FromBase64String(value))).NativeRootImage);
				return true;
			}
		}
		protected MemoryStream GetStream(XmlReader reader) {
			MemoryStream result = new MemoryStream();
			const int bufferSize = 4096;
			byte[] buffer = new byte[bufferSize];
			while (true) {
				int read = reader.ReadContentAsBase64(buffer, 0, bufferSize);
				result.Write(buffer, 0, read);
				// A short read marks the end: 10000 bytes arrive as 4096, 4096, 1808 and stop
				// there. An exact multiple of 4096 needs one more call returning 0.
				if (read < bufferSize)
					break;
			}
			// Empty content yields null, so the caller adds no table entry.
			if (result.Length == 0)
				return null;
			result.Seek(0, SeekOrigin.Begin);
			return result;
		}
	}
	#endregion
}
