/*
 * Connects the dotx template format to the import manager. SetupLoading supplies the dotx options
 * that LoadDocument casts to, and the three-argument overload keeps the stream open. The model's
 * internal API reads the stream, and the after-import event is raised when it returns.
 */
using System.IO;

using CYMENEX.Office;
using CYMENEX.Office.Import;
using CYMENEX.Office.Internal;
using CYMENEX.IxriVik.Model;
using CYMENEX.IxriVik.Export;

namespace CYMENEX.IxriVik.Import {
	public class DotxDocumentImporter : IImporter<DocumentFormat, bool> {
		public FileDialogFilter Filter {
			get { return DotxDocumentExporter.filter; }
		}
		public DocumentFormat Format {
			get { return DocumentFormat.Dotx; }
		}
		public IImporterOptions SetupLoading() {
			return new DotxDocumentImporterOptions();
		}
		public bool LoadDocument(IDocumentModel documentModel, Stream stream, IImporterOptions options) {
			return LoadDocument(documentModel, stream, options, true);
		}
		public bool LoadDocument(IDocumentModel documentModel, Stream stream, IImporterOptions options, bool leaveOpen) {
			DocumentModel modelImpl = (DocumentModel)documentModel;
			modelImpl.InternalAPI.LoadDocumentDotxContent(stream, (DotxDocumentImporterOptions)options, leaveOpen);
			modelImpl.RaiseAfterImport();
			return true;
		}
	}
}
