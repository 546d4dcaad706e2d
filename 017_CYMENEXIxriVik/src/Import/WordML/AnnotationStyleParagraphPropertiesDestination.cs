using CYMENEX.IxriVik.Import.OpenXml;
using CYMENEX.Office;
namespace CYMENEX.IxriVik.Import.WordML {
	/// <summary>
	/// Annotation inside a paragraph style's properties. It keeps the style's destination so the
	/// change content it creates can pair that style with this annotation's author and date.
	/// </summary>
	public class AnnotationStyleParagraphPropertiesDestination : AnnotationElementWithContentElementDestinationBase<AnnotationStyleParagraphPropertiesDestination> {
		public AnnotationStyleParagraphPropertiesDestination(WordProcessingMLBaseImporter importer, StyleDestination styleDestination)
			: base(importer) {
			this.StyleDestination = styleDestination;
		}
		public StyleDestination StyleDestination { get; private set; }
		protected override Destination CreateContentDestination(WordProcessingMLBaseImporter importer) {
			return new AnnotationStyleParagraphPropertiesContent(importer, this);
		}
	}
}
