/*
 * Loads OpenDocument content into a document model. SetupLoading creates the matching options
 * object. LoadDocument casts the model and the options, passes the stream to the model's internal
 * OpenDocument loader, and raises the after-import notification once loading returns.
 */
using System.IO;
using CYMENEX.Cryptography;
using CYMENEX.Office.Import;
using CYMENEX.Office.Internal;
using CYMENEX.Utils;
using CYMENEX.IxriVik.Export;
using CYMENEX.IxriVik.Import;
using CYMENEX.IxriVik.Model;
using CYMENEX.IxriVik.Services;
using CYMENEX.Office;
using CYMENEX.IxriVik.History;
using CYMENEX.Office.Logging;
using CYMENEX.Office.Model;
using CYMENEX.Office.Export.OpenDocument;
using CYMENEX.Utils.SevenZip.Compression.RangeCoder;

namespace CYMENEX.IxriVik.Import {
	public class OpenDocumentImporter : IImporter<DocumentFormat, bool> {
		/// <summary>
		/// Shares the exporter's filter instance.
		/// </summary>
		public FileDialogFilter Filter { get { return OpenDocumentExporter.filter; } }
		public DocumentFormat Format { get { return DocumentFormat.OpenDocument; } }
		public IImporterOptions SetupLoading() {
			return new OpenDocumentImporterOptions();
		}
		public bool LoadDocument(IDocumentModel documentModel, Stream stream, IImporterOptions options) {
			// The convenience overload always keeps the caller's stream open.
			return LoadDocument(documentModel, stream, options, true);
		}
		public bool LoadDocument(IDocumentModel documentModel, Stream stream, IImporterOptions options, bool leaveOpen) {
			var model = (DocumentModel)documentModel;
			// A non-null options object that is not OpenDocumentImporterOptions makes this cast
			// throw.
			model.InternalAPI.LoadDocumentOpenDocumentContent(stream, (OpenDocumentImporterOptions)options, leaveOpen);
			model.RaiseAfterImport();
			// The result is true whenever the loader returns without throwing.
			return true;
		}
	}
}
