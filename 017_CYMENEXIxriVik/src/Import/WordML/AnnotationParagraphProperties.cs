/*
 * Annotation on a paragraph's properties that remembers the ParagraphDestination it belongs to.
 * The content destination it creates can then pass that paragraph to the paragraph-property change
 * base, together with this annotation's author and date.
 */
using CYMENEX.IxriVik.Import.OpenXml;
using CYMENEX.Office;
using CYMENEX.IxriVik.Model;
using CYMENEX.IxriVik.Import.WordML;
using CYMENEX.IxriVik.Internal;
namespace CYMENEX.IxriVik.Import.WordML {
	public class AnnotationParagraphProperties : AnnotationElementWithContentElementDestinationBase<AnnotationParagraphProperties> {
		public AnnotationParagraphProperties(WordProcessingMLBaseImporter importer, ParagraphDestination paragraphDestination)
			: base(importer) {
			this.ParagraphDestination = paragraphDestination;
		}
		public ParagraphDestination ParagraphDestination { get; private set; }
		protected override Destination CreateContentDestination(WordProcessingMLBaseImporter importer) {
			return new AnnotationParagraphPropertiesContent(importer, this);
		}
	}
}
