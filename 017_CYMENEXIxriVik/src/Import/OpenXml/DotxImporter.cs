/*
 * OpenXml importer implementing IDotxImporter; it does not override ImportVbaProject, so base
 * behavior applies.
 */
using CYMENEX.Office.Services;
using CYMENEX.IxriVik.Model;

namespace CYMENEX.IxriVik.Import.OpenXml {
	public class DotxImporter : OpenXmlImporter, IDotxImporter {
		public DotxImporter(DocumentModel documentModel, DotxDocumentImporterOptions options) : base(documentModel, options) {
		}
	}
}
