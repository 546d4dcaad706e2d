/*
 * Properties-only OpenXml importer implementing IDotmImporter; it takes
 * DotmDocumentImporterOptions and otherwise inherits all behavior from
 * OpenXmlDocumentPropertiesOnlyImporter.
 */
using CYMENEX.Office.Services;
using CYMENEX.IxriVik.Model;

namespace CYMENEX.IxriVik.Import.OpenXml {
	#region DotmDocumentPropertiesOnlyImporter
	public class DotmDocumentPropertiesOnlyImporter : OpenXmlDocumentPropertiesOnlyImporter, IDotmImporter {
		public DotmDocumentPropertiesOnlyImporter(DocumentModel documentModel, DotmDocumentImporterOptions options) : base(documentModel, options) {
		}
	}
	#endregion
}
