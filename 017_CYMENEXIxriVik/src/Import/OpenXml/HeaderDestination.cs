/*
 * Imports one header part into a SectionHeader chosen when the destination is constructed. The
 * importer's header reference count for that type decides whether it is single, and pending alt
 * chunks are inserted before the base close.
 */
using System.Xml;
using CYMENEX.Utils;
using CYMENEX.IxriVik.Model;

namespace CYMENEX.IxriVik.Import.OpenXml {
	public class HeaderDestination : HeaderFooterDestination<SectionHeader> {
		readonly SectionHeader header;
		public HeaderDestination(WordProcessingMLBaseImporter importer, SectionHeader header)
			: base(importer) {
			Guard.ArgumentNotNull(header, "header");
			this.header = header;
		}
		protected internal override SectionHeader CalculateTargetHeaderFooter(XmlReader reader) {
			return header;
		}
		protected override bool IsSingleHeaderFooter() {
			// True only for a count of exactly 1 for this header type.
			return Importer.HeaderReferences[header.Type] == 1;
		}
		/// <summary>
		/// The same ordering as the footer: alt chunks are inserted before the base close finishes
		/// the header.
		/// </summary>
		public override void ProcessElementClose(XmlReader reader) {
			((OpenXmlImporter)Importer).InsertAltChunks();
			base.ProcessElementClose(reader);
		}
	}
}
