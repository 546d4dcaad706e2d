/*
 * Binary importer that treats its input as a template: IsTemplate is overridden to return true.
 */
using CYMENEX.Office;
using CYMENEX.IxriVik.Model;

namespace CYMENEX.IxriVik.Import.Doc {
	public class DotImporter : DocImporter, IDotImporter {
		public DotImporter(DocumentModel documentModel, DocDocumentImporterOptions options) : base(documentModel, options) {
		}
		protected override bool IsTemplate {
			get { return true; }
		}
	}
}
