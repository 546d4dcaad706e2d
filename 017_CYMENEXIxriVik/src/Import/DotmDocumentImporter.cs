/*
 * Connects the macro-enabled dotm template format to the import manager. LoadDocument casts the
 * options to the type SetupLoading creates, and the three-argument overload keeps the stream open.
 * The model's internal API does the reading, after which the after-import event is raised.
 */
using System.IO;

using CYMENEX.Office;
using CYMENEX.Office.Import;
using CYMENEX.Office.Internal;
using CYMENEX.IxriVik.Model;
using CYMENEX.IxriVik.Export;

namespace CYMENEX.IxriVik.Import {
	public class DotmDocumentImporter : IImporter<DocumentFormat, bool> {
		public FileDialogFilter Filter {
			get { return DotmDocumentExporter.filter; }
		}
		public DocumentFormat Format {
			get { return DocumentFormat.Dotm; }
		}
		public IImporterOptions SetupLoading() {
			return new DotmDocumentImporterOptions();
		}
		public bool LoadDocument(IDocumentModel documentModel, Stream stream, IImporterOptions options) {
			return LoadDocument(documentModel, stream, options, true);
		}
		public bool LoadDocument(IDocumentModel documentModel, Stream stream, IImporterOptions options, bool leaveOpen) {
			DocumentModel modelImpl = (DocumentModel)documentModel;
			modelImpl.InternalAPI.LoadDocumentDotmContent(stream, (DotmDocumentImporterOptions)options, leaveOpen);
			modelImpl.RaiseAfterImport();
			return true;
		}
	}
}
