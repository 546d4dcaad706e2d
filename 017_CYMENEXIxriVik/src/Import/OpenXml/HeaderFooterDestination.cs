/*
 * Maps the body elements allowed in a header or footer part to child destinations: paragraphs,
 * tables, bookmarks, range permissions, structured document tags, math, custom XML and alt chunks.
 * The table is built once in a static initializer and returned through the ElementHandlerTable
 * override, so every instance of one closed type shares it.
 */
using System.Xml;
using CYMENEX.Docx.Internal;
using CYMENEX.Office;
using CYMENEX.IxriVik.Import.OpenXml.AlternateContents;
using CYMENEX.IxriVik.Internal;
using CYMENEX.IxriVik.Model.History;
using CYMENEX.IxriVik.Model;
using CYMENEX.IxriVik.Model.Section.HeadersFooters;

namespace CYMENEX.IxriVik.Import.OpenXml {
	public abstract class HeaderFooterDestination<T> : HeaderFooterDestinationBase<T> where T : SectionHeaderFooterBase {
		/// <summary>
		/// Static fields of a generic class exist once per closed type, so the header and footer
		/// variants each build their own copy of this table.
		/// </summary>
		static readonly ElementHandlerTable handlerTable = CreateElementHandlerTable();
		static ElementHandlerTable CreateElementHandlerTable() {
			ElementHandlerTable table = new ElementHandlerTable();
			table.Add("p", new ElementHandler(OnParagraph));
			table.Add("tbl", new ElementHandler(OnTable));
			table.Add("bookmarkStart", new ElementHandler(OnBookmarkStart));
			table.Add("bookmarkEnd", new ElementHandler(OnBookmarkEnd));
			table.Add("permStart", new ElementHandler(OnRangePermissionStart));
			table.Add("permEnd", new ElementHandler(OnRangePermissionEnd));
			table.Add("sdt", new ElementHandler(OnStructuredDocument));
			table.Add("oMathPara", new ElementHandler(OnMathParagraph));
			table.Add("oMath", new ElementHandler(OnMath));
			table.Add("customXml", new ElementHandler(OnCustomXml));
			table.Add("altChunk", new ElementHandler(OnAltChunk));
			return table;
		}
		protected HeaderFooterDestination(WordProcessingMLBaseImporter importer)
			: base(importer) {
		}
		protected internal override ElementHandlerTable ElementHandlerTable { get { return handlerTable; } }
		static Destination OnParagraph(WordProcessingMLBaseImporter importer, XmlReader reader) {
			// The importer creates paragraph destinations, so header and footer paragraphs get the
			// same kind the importer hands out for paragraphs.
			return importer.CreateParagraphDestination();
		}
		static Destination OnAltChunk(WordProcessingMLBaseImporter importer, XmlReader reader) {
			// Each altChunk element gets a new destination, built with true as its second
			// constructor argument.
			return new AltChunkDestination(importer, true);
		}
	}
}
