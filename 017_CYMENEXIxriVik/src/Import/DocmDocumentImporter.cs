/*
 * Connects the macro-enabled docm format to the import manager. SetupLoading supplies the docm
 * options that LoadDocument casts to, and the three-argument overload keeps the stream open.
 * Loading goes through the model's internal API and ends by raising the after-import event.
 */
using System.IO;

using CYMENEX.Office;
using CYMENEX.Office.Import;
using CYMENEX.Office.Internal;
using CYMENEX.IxriVik.Model;
using CYMENEX.IxriVik.Export;

namespace CYMENEX.IxriVik.Import {
	public class DocmDocumentImporter : IImporter<DocumentFormat, bool> {
		public FileDialogFilter Filter {
			get { return DocmDocumentExporter.filter; }
		}
		public DocumentFormat Format {
			get { return DocumentFormat.Docm; }
		}
		public IImporterOptions SetupLoading() {
			return new DocmDocumentImporterOptions();
		}
		public bool LoadDocument(IDocumentModel documentModel, Stream stream, IImporterOptions options) {
			return LoadDocument(documentModel, stream, options, true);
		}
		public bool LoadDocument(IDocumentModel documentModel, Stream stream, IImporterOptions options, bool leaveOpen) {
			DocumentModel modelImpl = (DocumentModel)documentModel;
			modelImpl.InternalAPI.LoadDocumentDocmContent(stream, (DocmDocumentImporterOptions)options, leaveOpen);
			modelImpl.RaiseAfterImport();
			return true;
		}
	}
}
