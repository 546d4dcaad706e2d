/*
 * Imports one footer part into a SectionFooter chosen when the destination is constructed,
 * whatever the XML holds. The importer's per-type reference count decides whether the footer is
 * single, and pending alt chunks are inserted before the base close runs.
 */
using System.Xml;
using CYMENEX.Utils;
using CYMENEX.IxriVik.Model;

namespace CYMENEX.IxriVik.Import.OpenXml {
	public class FooterDestination : HeaderFooterDestination<SectionFooter> {
		readonly SectionFooter footer;
		public FooterDestination(WordProcessingMLBaseImporter importer, SectionFooter footer)
			: base(importer) {
			Guard.ArgumentNotNull(footer, "footer");
			this.footer = footer;
		}
		protected internal override SectionFooter CalculateTargetHeaderFooter(XmlReader reader) {
			return footer;
		}
		protected override bool IsSingleHeaderFooter() {
			// Single only when exactly one reference of this footer's type was counted; a count of
			// 2 gives false.
			return Importer.FooterReferences[footer.Type] == 1;
		}
		/// <summary>
		/// InsertAltChunks runs before base.ProcessElementClose, so the chunks go in while the
		/// footer is still the import target.
		/// </summary>
		public override void ProcessElementClose(XmlReader reader) {
			((OpenXmlImporter)Importer).InsertAltChunks();
			base.ProcessElementClose(reader);
		}
	}
}
