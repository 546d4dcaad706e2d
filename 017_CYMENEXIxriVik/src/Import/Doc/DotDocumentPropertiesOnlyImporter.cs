/*
 * Imports only a binary template's metadata: ImportContent sets the document and custom properties
 * and nothing else, and content building uses the properties-only builder.
 */
using CYMENEX.Office.Services;
using CYMENEX.IxriVik.Model;

namespace CYMENEX.IxriVik.Import.Doc {
	public class DotDocumentPropertiesOnlyImporter : DotImporter {
		public DotDocumentPropertiesOnlyImporter(DocumentModel documentModel, DotDocumentImporterOptions options) : base(documentModel, options) {
		}
		protected internal override void ImportContent() {
			SetDocumentProperties();
			SetCustomProperties();
		}
		protected override DocContentBuilder CreateContentBuilder() {
			return new DocDocumentPropertiesOnlyContentBuilder(DocumentModel, Options);
		}
	}
}
