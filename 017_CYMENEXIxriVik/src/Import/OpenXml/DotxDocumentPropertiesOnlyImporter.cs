/*
 * Properties-only OpenXml importer implementing IDotxImporter, taking DotxDocumentImporterOptions
 * and inheriting all behavior unchanged.
 */
using CYMENEX.Office.Services;
using CYMENEX.IxriVik.Model;

namespace CYMENEX.IxriVik.Import.OpenXml {
	public class DotxDocumentPropertiesOnlyImporter : OpenXmlDocumentPropertiesOnlyImporter, IDotxImporter {
		public DotxDocumentPropertiesOnlyImporter(DocumentModel documentModel, DotxDocumentImporterOptions options) : base(documentModel, options) {
		}
	}
}
