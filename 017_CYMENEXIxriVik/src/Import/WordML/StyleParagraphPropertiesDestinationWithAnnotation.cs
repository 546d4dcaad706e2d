using CYMENEX.IxriVik.Import.OpenXml;
using CYMENEX.Office;
using CYMENEX.IxriVik.Model;
namespace CYMENEX.IxriVik.Import.WordML {
	/// <summary>
	/// Paragraph-properties destination for a style that also handles list numbering (listPr) and
	/// an embedded annotation on top of the common paragraph-property elements. The annotation
	/// handler passes along this style's destination, so tracked changes to the style's paragraph
	/// formatting are built against that style.
	/// </summary>
	public class StyleParagraphPropertiesDestinationWithAnnotation : StyleParagraphPropertiesDestination {
		static readonly ElementHandlerTable handlerTable = CreateElementHandlerTable();
		static ElementHandlerTable CreateElementHandlerTable() {
			// Starts from the table built by ParagraphPropertiesBaseDestination and adds the two
			// names this variant handles.
			ElementHandlerTable result = ParagraphPropertiesBaseDestination.CreateElementHandlerTable();
			result.Add("listPr", OnNumbering);
			result.Add("annotation", OnAnnotation);
			return result;
		}
		public StyleParagraphPropertiesDestinationWithAnnotation(WordProcessingMLBaseImporter importer, StyleDestinationBase styleDestination, ParagraphFormattingBase paragraphFormatting,
			TabFormattingInfo tabs)
			: base(importer, styleDestination, paragraphFormatting, tabs) {
		}
		protected internal override ElementHandlerTable ElementHandlerTable { get { return handlerTable; } }
		/// <summary>
		/// Valid only while this destination is on top of the importer's stack, as it is when its
		/// child handlers run; otherwise the cast throws InvalidCastException.
		/// </summary>
		static StyleParagraphPropertiesDestinationWithAnnotation GetThis(WordProcessingMLBaseImporter importer) { return (StyleParagraphPropertiesDestinationWithAnnotation)importer.PeekDestination(); }
		static Destination OnNumbering(WordProcessingMLBaseImporter importer, System.Xml.XmlReader reader) { return new ParagraphNumberingReferenceDestination(importer, GetThis(importer)); }
		static Destination OnAnnotation(WordProcessingMLBaseImporter importer, System.Xml.XmlReader reader) { return new AnnotationStyleParagraphPropertiesDestination(importer, GetThis(importer).StyleDestination); }
	}
}
