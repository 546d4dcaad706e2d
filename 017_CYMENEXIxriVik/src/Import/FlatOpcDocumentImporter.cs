/*
 * Connects the flat OPC XML document format to the import manager. LoadDocument casts the options
 * to the type that SetupLoading creates, and the three-argument overload keeps the stream open.
 * Reading is done by the model's internal API, followed by the after-import event.
 */
using System.IO;

using CYMENEX.Office;
using CYMENEX.Office.Import;
using CYMENEX.Office.Internal;
using CYMENEX.IxriVik.Model;
using CYMENEX.IxriVik.Export;

namespace CYMENEX.IxriVik.Import {
	public class FlatOpcDocumentImporter : IImporter<DocumentFormat, bool> {
		public FileDialogFilter Filter {
			get { return FlatOpcDocumentExporter.filter; }
		}
		public DocumentFormat Format {
			get { return DocumentFormat.FlatOpc; }
		}
		public IImporterOptions SetupLoading() {
			return new FlatOpcDocumentImporterOptions();
		}
		public bool LoadDocument(IDocumentModel documentModel, Stream stream, IImporterOptions options) {
			return LoadDocument(documentModel, stream, options, true);
		}
		public bool LoadDocument(IDocumentModel documentModel, Stream stream, IImporterOptions options, bool leaveOpen) {
			DocumentModel modelImpl = (DocumentModel)documentModel;
			modelImpl.InternalAPI.LoadDocumentFlatOpcContent(stream, (FlatOpcDocumentImporterOptions)options, leaveOpen);
			modelImpl.RaiseAfterImport();
			return true;
		}
	}
}
