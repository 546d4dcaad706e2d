/*
 * OpenXml importer implementing IDotmImporter that imports the VBA project by passing the package
 * files, document relations and root folder, plus null, to the base overload.
 */
using CYMENEX.Office.Services;
using CYMENEX.IxriVik.Model;

namespace CYMENEX.IxriVik.Import.OpenXml {
	#region DotmImporter
	public class DotmImporter : OpenXmlImporter, IDotmImporter {
		public DotmImporter(DocumentModel documentModel, DotmDocumentImporterOptions options)
			: base(documentModel, options) {
		}
		protected internal override void ImportVbaProject() {
			base.ImportVbaProject(PackageFiles, DocumentRelations, DocumentRootFolder, null);
		}
	}
	#endregion
}
