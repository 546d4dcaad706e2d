/*
 * Properties-only OpenXml importer that also implements IDocmImporter; all behavior is inherited,
 * and only the options type differs.
 */
using CYMENEX.Office.Services;
using CYMENEX.IxriVik.Model;

namespace CYMENEX.IxriVik.Import.OpenXml {
	public class DocmDocumentPropertiesOnlyImporter : OpenXmlDocumentPropertiesOnlyImporter, IDocmImporter {
		public DocmDocumentPropertiesOnlyImporter(DocumentModel documentModel, DocmDocumentImporterOptions options) : base(documentModel, options) {
		}
	}
}
