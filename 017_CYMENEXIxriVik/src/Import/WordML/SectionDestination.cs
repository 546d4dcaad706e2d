/*
 * Handler table for WordML section-property destinations: each child element name maps to a static
 * handler that returns the destination parsing that element. Derived classes share this one table
 * through the ElementHandlerTable override. CreateElementHandlerTable is protected so a derived
 * class can build its own table starting from the same entries.
 */
using CYMENEX.IxriVik.Import.OpenXml;
using CYMENEX.Office;
using CYMENEX.IxriVik.Model;
using CYMENEX.IxriVik.Commands;
using System.Xml;
namespace CYMENEX.IxriVik.Import.WordML {
	public abstract class SectionDestination : SectionDestinationBase {
		static readonly ElementHandlerTable handlerTable = CreateElementHandlerTable();
		protected static ElementHandlerTable CreateElementHandlerTable() {
			ElementHandlerTable result = new ElementHandlerTable();
			result.Add("cols", OnColumns);
			result.Add("lnNumType", OnLineNumbering);
			result.Add("pgNumType", OnPageNumbering);
			result.Add("paperSrc", OnPaperSource);
			result.Add("pgMar", OnMargins);
			result.Add("pgSz", OnPageSize);
			result.Add("formProt", OnFormProtection);
			// Both the OpenXml name textDirection and the WordML name textFlow are accepted, each
			// with its own handler.
			result.Add("textDirection", OnTextDirectionOpenXml);
			result.Add("textFlow", OnTextDirectionWordML);
			result.Add("vAlign", OnVerticalAlignment);
			result.Add("bidi", OnRightToLeft);
			result.Add("type", OnSectionStartType);
			result.Add("hdr", OnSectionHeader);
			result.Add("ftr", OnSectionFooter);
			result.Add("titlePg", OnSectionDifferentFirstPage);
			result.Add("footnotePr", OnFootNoteProperties);
			result.Add("endnotePr", OnEndNoteProperties);
			result.Add("noEndnote", OnNoEndnote);
			result.Add("rtlGutter", OnRtlGutter);
			return result;
		}
		static Destination OnSectionHeader(WordProcessingMLBaseImporter importer, XmlReader reader) {
			// When the document model disallows headers and footers, the hdr element goes to an
			// EmptyDestination instead of a HeaderDestination.
			if (importer.DocumentModel.DocumentCapabilities.HeadersFootersAllowed)
				return new HeaderDestination(importer);
			else
				return new EmptyDestination(importer);
		}
		static Destination OnSectionFooter(WordProcessingMLBaseImporter importer, XmlReader reader) {
			// This is the same capability check as for headers, applied to ftr.
			if (importer.DocumentModel.DocumentCapabilities.HeadersFootersAllowed)
				return new FooterDestination(importer);
			else
				return new EmptyDestination(importer);
		}
		protected SectionDestination(WordProcessingMLBaseImporter importer) : base(importer) {
		}
		protected internal override ElementHandlerTable ElementHandlerTable { get { return handlerTable; } }
	}
}
