/*
 * Adds no behaviour to SectionDestination and serves only as a separate, named type for inner
 * sections.
 */
using CYMENEX.IxriVik.Import.OpenXml;

namespace CYMENEX.IxriVik.Import.WordML {
	#region InnerSectionDestination
	public class InnerSectionDestination : SectionDestination {
		public InnerSectionDestination(WordProcessingMLBaseImporter importer)
			: base(importer) {
		}
	}
	#endregion
}
