/*
 * Annotations on section properties that differ only in the isLastSection flag passed to the
 * content destination: false for an inner section, true for the last. The revision holder given to
 * the constructor is kept and forwarded unchanged to the content destination's base. The author
 * and date for the section change come from this annotation.
 */
using CYMENEX.Office;
using CYMENEX.IxriVik.Import.OpenXml;
using CYMENEX.IxriVik.Internal;
namespace CYMENEX.IxriVik.Import.WordML {
	public class AnnotationInnerSectionProperties : AnnotationElementWithContentElementDestinationBase<AnnotationInnerSectionProperties> {
		public AnnotationInnerSectionProperties(WordProcessingMLBaseImporter importer, IRevisionHolderDestination<ImportSectionFormatChangeRevisionInfo> revisionHolderDestination)
			: base(importer) {
			this.RevisionHolderDestination = revisionHolderDestination;
		}
		public IRevisionHolderDestination<ImportSectionFormatChangeRevisionInfo> RevisionHolderDestination { get; private set; }
		protected override Destination CreateContentDestination(WordProcessingMLBaseImporter importer) {
			return new AnnotationSectionPropertiesContent(importer, this, RevisionHolderDestination, false);
		}
	}
	public class AnnotationLastSectionProperties : AnnotationInnerSectionProperties {
		public AnnotationLastSectionProperties(WordProcessingMLBaseImporter importer, IRevisionHolderDestination<ImportSectionFormatChangeRevisionInfo> revisionHolderDestination)
			: base(importer, revisionHolderDestination) {
		}
		protected override Destination CreateContentDestination(WordProcessingMLBaseImporter importer) {
			return new AnnotationSectionPropertiesContent(importer, this, RevisionHolderDestination, true);
		}
	}
}
