/*
 * Loads WordML content into a document model. SetupLoading supplies the options. LoadDocument
 * casts the model and options, runs the model's internal WordML loader, and raises the
 * after-import notification.
 */
using System.IO;
using CYMENEX.Office.Import;
using CYMENEX.Office.Internal;
using CYMENEX.IxriVik.Export;
using CYMENEX.IxriVik.Import.WordML;
using CYMENEX.IxriVik.Model;
using CYMENEX.IxriVik.Services;
using CYMENEX.Office;
using CYMENEX.IxriVik.History;

namespace CYMENEX.IxriVik.Import {
	public class WordMLDocumentImporter : IImporter<DocumentFormat, bool> {
		/// <summary>
		/// Shares the WordML exporter's filter instance.
		/// </summary>
		public FileDialogFilter Filter { get { return WordMLDocumentExporter.filter; } }
		public DocumentFormat Format { get { return DocumentFormat.WordML; } }
		public IImporterOptions SetupLoading() {
			return new WordMLDocumentImporterOptions();
		}
		public bool LoadDocument(IDocumentModel documentModel, Stream stream, IImporterOptions options) {
			// The convenience overload always keeps the stream open.
			return LoadDocument(documentModel, stream, options, true);
		}
		public bool LoadDocument(IDocumentModel documentModel, Stream stream, IImporterOptions options, bool leaveOpen) {
			var model = (DocumentModel)documentModel;
			// The options must be WordMLDocumentImporterOptions, or the cast throws.
			model.InternalAPI.LoadDocumentWordMLContent(stream, (WordMLDocumentImporterOptions)options, leaveOpen);
			model.RaiseAfterImport();
			return true;
		}
	}
}
