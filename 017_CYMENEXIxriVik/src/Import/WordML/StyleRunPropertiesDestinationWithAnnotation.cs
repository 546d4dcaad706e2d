using CYMENEX.IxriVik.Import.OpenXml;
using CYMENEX.Office;
using CYMENEX.IxriVik.Model;
namespace CYMENEX.IxriVik.Import.WordML {
	/// <summary>
	/// Run-properties destination for a character style that adds an annotation handler to the
	/// common run-property elements. The annotation receives this style's destination, so its
	/// change revision is built against that style.
	/// </summary>
	public class StyleRunPropertiesDestinationWithAnnotation : StyleRunPropertiesDestination {
		static readonly ElementHandlerTable handlerTable = CreateElementHandlerTable();
		static ElementHandlerTable CreateElementHandlerTable() {
			ElementHandlerTable result = RunPropertiesBaseDestination.CreateElementHandlerTable();
			result.Add("annotation", OnAnnotation);
			return result;
		}
		static StyleRunPropertiesDestinationWithAnnotation GetThis(WordProcessingMLBaseImporter importer) { return (StyleRunPropertiesDestinationWithAnnotation)importer.PeekDestination(); }
		static Destination OnAnnotation(WordProcessingMLBaseImporter importer, System.Xml.XmlReader reader) { return new AnnotationStyleCharacterPropertiesDestination(importer, GetThis(importer).StyleDestination); }
		public StyleRunPropertiesDestinationWithAnnotation(WordProcessingMLBaseImporter importer, StyleDestinationBase styleDestination, CharacterFormattingBase characterFormatting)
			: base(importer, (StyleDestination)styleDestination, characterFormatting) {
		}
		protected internal override ElementHandlerTable ElementHandlerTable { get { return handlerTable; } }
	}
}
