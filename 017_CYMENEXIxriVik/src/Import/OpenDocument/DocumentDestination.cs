/*
 * Routes the children of the document's root element to their importers. A static table, built
 * once, maps the local names automatic-styles, font-face-decls and body to factories. The base
 * class looks up each child element's local name in it and receives a new destination for
 * automatic styles, font declarations or the body. Other child names find no entry, and every
 * instance shares the one table.
 */
using System.Xml;

using CYMENEX.Office;
using CYMENEX.IxriVik.Import.OpenDocument.Table;
using CYMENEX.IxriVik.Import.OpenDocument.TextFields;
using CYMENEX.IxriVik.Import.OpenDocument.ReferenceMarksFields;
using CYMENEX.IxriVik.Export.OpenDocument;

namespace CYMENEX.IxriVik.Import.OpenDocument {
	#region DocumentDestination
	public class DocumentDestination : ElementDestination {
		static readonly ElementHandlerTable handlerTable = CreateElementHandlerTable();

		static ElementHandlerTable CreateElementHandlerTable() {
			ElementHandlerTable result = new ElementHandlerTable();
			result.Add("automatic-styles", OnAutomaticStyles);
			result.Add("font-face-decls", OnFontFaceDeclaration);
			result.Add("body", OnBody);
			return result;
		}
		public DocumentDestination(OpenDocumentTextImporter importer)
			: base(importer) {
		}

		protected internal override ElementHandlerTable ElementHandlerTable { get { return handlerTable; } }

		static Destination OnFontFaceDeclaration(OpenDocumentTextImporter importer, XmlReader reader) {
			return new FontFaceDeclarationDestination(importer);
		}
		static Destination OnAutomaticStyles(OpenDocumentTextImporter importer, XmlReader reader) {
			return new AutomaticStylesDestination(importer);
		}
		static Destination OnBody(OpenDocumentTextImporter importer, XmlReader reader) {
			return new BodyDestination(importer);
		}
	}
	#endregion
}
