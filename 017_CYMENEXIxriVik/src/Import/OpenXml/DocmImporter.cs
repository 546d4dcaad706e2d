/*
 * OpenXml importer that also imports the VBA project: ImportVbaProject passes the package files,
 * document relations and root folder, plus null, to the base overload.
 */
using CYMENEX.Office.Services;
using CYMENEX.IxriVik.Model;

namespace CYMENEX.IxriVik.Import.OpenXml {
	#region DocmImporter
	public class DocmImporter : OpenXmlImporter, IDocmImporter {
		public DocmImporter(DocumentModel documentModel, DocmDocumentImporterOptions options)
			: base(documentModel, options) {
		}
		protected internal override void ImportVbaProject() {
			base.ImportVbaProject(PackageFiles, DocumentRelations, DocumentRootFolder, null);
		}
	}
	#endregion
}
