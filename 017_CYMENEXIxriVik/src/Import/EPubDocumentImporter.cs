/*
 * Loads ePub files into a document model. Unlike the other importers here, it does the work
 * itself: it raises the before-import event, runs an EPubImporter over the stream, records the
 * stream as the document source, and then raises the after-import event. The three-argument
 * overload keeps the stream open, and the options must be EPubDocumentImporterOptions.
 */
using System.IO;

using CYMENEX.Office;
using CYMENEX.Office.Import;
using CYMENEX.Office.Internal;
using CYMENEX.IxriVik.Model;
using CYMENEX.IxriVik.Import;
using CYMENEX.IxriVik.Export;

namespace CYMENEX.IxriVik.Import {
	using EPub;

	public class EPubDocumentImporter : IImporter<DocumentFormat, bool> {
		public FileDialogFilter Filter {
			get { return EPubDocumentExporter.filter; }
		}
		public DocumentFormat Format {
			get { return DocumentFormat.ePub; }
		}
		public IImporterOptions SetupLoading() {
			return new EPubDocumentImporterOptions();
		}
		public bool LoadDocument(IDocumentModel documentModel, Stream stream, IImporterOptions options) {
			return LoadDocument(documentModel, stream, options, true);
		}
		public bool LoadDocument(IDocumentModel documentModel, Stream stream, IImporterOptions options, bool leaveOpen) {
			DocumentModel modelImpl = (DocumentModel)documentModel;
			modelImpl.RaiseBeforeImport(Format, options);
			EPubImporter importer = new EPubImporter(modelImpl, (EPubDocumentImporterOptions)options);
			importer.Import(stream, leaveOpen);
			modelImpl.OnDocumentSourceChanged(stream, leaveOpen);
			modelImpl.RaiseAfterImport();
			return true;
		}
		/// <summary>
		/// Registration silently does nothing without a provider or an import manager service.
		/// </summary>
		public static void Register(System.IServiceProvider provider) {
			if(provider == null)
				return;
			CYMENEX.IxriVik.Internal.IDocumentImportManagerService importManager = provider.GetService(typeof(CYMENEX.IxriVik.Internal.IDocumentImportManagerService)) as CYMENEX.IxriVik.Internal.IDocumentImportManagerService;
			if(importManager != null)
				importManager.RegisterImporter(new EPubDocumentImporter());
		}
	}
}
