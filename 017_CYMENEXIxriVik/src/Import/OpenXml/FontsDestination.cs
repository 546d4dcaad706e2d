/*
 * Loads fonts embedded in a word-processing package. The fonts element opens one destination per
 * font, and each font records its name. Each embed element resolves its relationship id to a
 * package part and reads that part whole. It passes the bytes with a trimmed key to a helper and
 * registers the result with the document model's font measurer.
 */
using System;
using CYMENEX.Office;
using System.Xml;

namespace CYMENEX.IxriVik.Import.OpenXml {
	#region FontsDestination
	public class FontsDestination : ElementDestination {
		static readonly ElementHandlerTable handlerTable = CreateElementHandlerTable();
		#region CreateElementHandlerTable
		static ElementHandlerTable CreateElementHandlerTable() {
			ElementHandlerTable handlerTable = new ElementHandlerTable();
			handlerTable.Add("font", OnFont);
			return handlerTable;
		}
		#endregion
		public FontsDestination(WordProcessingMLBaseImporter importer)
			: base(importer) {
		}
		protected internal override ElementHandlerTable ElementHandlerTable { get { return handlerTable; } }
		static Destination OnFont(WordProcessingMLBaseImporter importer, XmlReader reader) {
			return new FontDestination(importer);
		}
	}
	#endregion
	#region FontDestination
	public class FontDestination : ElementDestination {
		static readonly ElementHandlerTable handlerTable = CreateElementHandlerTable();
		/// <summary>
		/// Set when the font element opens, and handed unchanged to every embed destination;
		/// XmlReader.GetAttribute leaves it null when the element has no name attribute in that
		/// namespace.
		/// </summary>
		string fontName;
		#region CreateElementHandlerTable
		static ElementHandlerTable CreateElementHandlerTable() {
			ElementHandlerTable handlerTable = new ElementHandlerTable();
			handlerTable.Add("embedRegular", OnEmbedFont);
			handlerTable.Add("embedBold", OnEmbedFont);
			handlerTable.Add("embedItalic", OnEmbedFont);
			handlerTable.Add("embedBoldItalic", OnEmbedFont);
			return handlerTable;
		}
		#endregion
		public string FontName {
			get { return fontName; }
		}
		public FontDestination(WordProcessingMLBaseImporter importer)
			: base(importer) {
		}

		protected internal override ElementHandlerTable ElementHandlerTable { get { return handlerTable; } }
		public override void ProcessElementOpen(XmlReader reader) {
			this.fontName = reader.GetAttribute("name", Importer.WordProcessingNamespaceConst);
		}
		static Destination OnEmbedFont(WordProcessingMLBaseImporter importer, XmlReader reader) {
			return new EmbedFontDestination(importer, GetThis(importer).FontName);
		}
		static FontDestination GetThis(WordProcessingMLBaseImporter importer) {
			// The cast assumes the font destination is on top of the importer's stack while its
			// children are dispatched; any other type there throws InvalidCastException.
			return (FontDestination)importer.PeekDestination();
		}
	}
	#endregion
	#region EmbedFontDestination
	public class EmbedFontDestination : LeafElementDestination {
		#region Fields
		readonly string fontName;
		#endregion
		public EmbedFontDestination(WordProcessingMLBaseImporter importer, string fontName)
			: base(importer) {
			this.fontName = fontName;
		}

		public override void ProcessElementOpen(XmlReader reader) {
			string id = reader.GetAttribute("id", Importer.RelationsNamespace);
			string fontKey = reader.GetAttribute("fontKey", Importer.WordProcessingNamespaceConst);
			// The key later loses its first and last characters, so a key shorter than two would
			// give Substring a negative length; a missing id or key likewise drops the font
			// quietly.
			if (String.IsNullOrEmpty(id) || fontKey == null || fontKey.Length < 2)
				return;
			OpenXmlImporter openXmlImporter = Importer as OpenXmlImporter;
			if (openXmlImporter == null)
				return;
			string lookupPath = Office.Utils.OpenXmlImportRelationHelper.LookupRelationTargetById(openXmlImporter.DocumentFontsRelations, id, openXmlImporter.DocumentRootFolder, String.Empty);
			if (String.IsNullOrEmpty(lookupPath))
				return;
			IxriVik.EotTtfConverter.EmbeddedFont font = CreateEmbeddedFont(openXmlImporter, lookupPath, fontKey);
			if (font == null)
				return;
			openXmlImporter.DocumentModel.FontCache.Measurer.AddEmbeddedFont(font);
		}
		IxriVik.EotTtfConverter.EmbeddedFont CreateEmbeddedFont(OpenXmlImporter openXmlImporter, string lookupPath, string fontKey) {
			System.IO.Stream stream = openXmlImporter.GetPackageFileSeekableStream(lookupPath);
			if (stream == null)
				return null;
			long length = stream.Length;
			// Zero-length parts are skipped, and a part longer than Int32.MaxValue bytes cannot
			// fit in an int-indexed byte array.
			if (length <= 0 || length > Int32.MaxValue)
				return null;
			byte[] fontData = new byte[length];
			int offset = 0;
			// Stream.Read may return fewer bytes than asked, so the loop keeps reading. A zero
			// return before the buffer is full means the part is shorter than its reported length,
			// and the font is dropped.
			while (offset < fontData.Length) {
				int read = stream.Read(fontData, offset, fontData.Length - offset);
				if (read <= 0)
					return null;
				offset += read;
			}
			// A 38-character key becomes Substring(1, 36), dropping only its first and last
			// characters before it reaches the helper.
			IxriVik.Internal.BinaryObjectHelper.DeobfuscateTtf(fontData, fontKey.Substring(1, fontKey.Length - 2));
			return new IxriVik.EotTtfConverter.EmbeddedFont(fontData, this.fontName, false);
		}
	}
	#endregion
}
