/*
 * Loads MHT content into a document model. It works the same way as the other importers: a fresh
 * options object comes from SetupLoading, LoadDocument casts the model and options to their
 * concrete types, runs the model's internal MHT loader and raises the after-import notification.
 */
using System.IO;
using CYMENEX.Office.Import;
using CYMENEX.Office.Internal;
using CYMENEX.IxriVik.Export;
using CYMENEX.IxriVik.Import.Mht;
using CYMENEX.IxriVik.Model;
using CYMENEX.IxriVik.Services;
using CYMENEX.Office;
using CYMENEX.IxriVik.History;

namespace CYMENEX.IxriVik.Import {
	public class MhtDocumentImporter : IImporter<DocumentFormat, bool> {
		/// <summary>
		/// Reuses the exporter's filter instance instead of defining one of its own.
		/// </summary>
		public FileDialogFilter Filter { get { return MhtDocumentExporter.filter; } }
		public DocumentFormat Format { get { return DocumentFormat.Mht; } }
		public IImporterOptions SetupLoading() {
			return new MhtDocumentImporterOptions();
		}
		public bool LoadDocument(IDocumentModel documentModel, Stream stream, IImporterOptions options) {
			return LoadDocument(documentModel, stream, options, true);
		}
		public bool LoadDocument(IDocumentModel documentModel, Stream stream, IImporterOptions options, bool leaveOpen) {
			var internalModel = (DocumentModel)documentModel;
			// The options must be MhtDocumentImporterOptions, or the cast throws.
			internalModel.InternalAPI.LoadDocumentMhtContent(stream, (MhtDocumentImporterOptions)options, leaveOpen);
			internalModel.RaiseAfterImport();
			return true;
		}
	}
}
