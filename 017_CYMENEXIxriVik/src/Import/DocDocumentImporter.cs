/*
 * Connects the binary doc format to the document import manager. The file filter is shared with
 * the matching exporter, and SetupLoading supplies the doc options object that LoadDocument
 * expects. LoadDocument casts the model and the options to their concrete types, so other
 * implementations fail with an invalid cast. It then has the model's internal API read the stream
 * and raises the after-import event.
 */
using System;
using System.Drawing.Imaging;
using System.IO;

using CYMENEX.Office;
using CYMENEX.Office.Internal;
using CYMENEX.Office.Services;
using CYMENEX.IxriVik.Model;
using CYMENEX.IxriVik.Import.Doc;
using CYMENEX.IxriVik.Export;
using CYMENEX.Utils.Zip;
using CYMENEX.Office.Import;

namespace CYMENEX.IxriVik.Import {
	public class DocDocumentImporter : IImporter<DocumentFormat, bool> {
		public FileDialogFilter Filter {
			get { return DocDocumentExporter.filter; }
		}
		public DocumentFormat Format {
			get { return DocumentFormat.Doc; }
		}
		public IImporterOptions SetupLoading() {
			return new DocDocumentImporterOptions();
		}
		public bool LoadDocument(IDocumentModel documentModel, Stream stream, IImporterOptions options) {
			return LoadDocument(documentModel, stream, options, true);
		}
		public bool LoadDocument(IDocumentModel documentModel, Stream stream, IImporterOptions options, bool leaveOpen) {
			DocumentModel modelImpl = (DocumentModel)documentModel;
			modelImpl.InternalAPI.LoadDocumentDocContent(stream, (DocDocumentImporterOptions)options, leaveOpen);
			modelImpl.RaiseAfterImport();
			return true;
		}
		/// <summary>
		/// Does nothing when the provider or the import manager service is missing.
		/// </summary>
		public static void Register(IServiceProvider provider) {
			if (provider == null)
				return;
			CYMENEX.IxriVik.Internal.IDocumentImportManagerService importManager = provider.GetService(typeof(CYMENEX.IxriVik.Internal.IDocumentImportManagerService)) as CYMENEX.IxriVik.Internal.IDocumentImportManagerService;
			if (importManager != null)
				importManager.RegisterImporter(new DocDocumentImporter());
		}
	}
}
