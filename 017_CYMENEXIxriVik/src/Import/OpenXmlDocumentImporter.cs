/*
 * Loads OpenXml content into a document model. SetupLoading supplies the options object.
 * LoadDocument casts the model and options to their concrete types, runs the model's internal
 * OpenXml loader, and then raises the after-import notification.
 */
using System.IO;
using CYMENEX.Office.Import;
using CYMENEX.Office.Internal;
using CYMENEX.IxriVik.Export;
using CYMENEX.IxriVik.Import.OpenXml;
using CYMENEX.IxriVik.Model;
using CYMENEX.IxriVik.Services;
using CYMENEX.IxriVik.Utils;
using CYMENEX.Cryptography;
using CYMENEX.Utils;
using CYMENEX.Office;
using CYMENEX.IxriVik.History;

namespace CYMENEX.IxriVik.Import {
	public class OpenXmlDocumentImporter : IImporter<DocumentFormat, bool> {
		/// <summary>
		/// Reuses the OpenXml exporter's filter instance.
		/// </summary>
		public FileDialogFilter Filter { get { return OpenXmlDocumentExporter.filter; } }
		public DocumentFormat Format { get { return DocumentFormat.OpenXml; } }
		public IImporterOptions SetupLoading() {
			return new OpenXmlDocumentImporterOptions();
		}
		public bool LoadDocument(IDocumentModel documentModel, Stream stream, IImporterOptions options) {
			// Delegates with leaveOpen set to true.
			return LoadDocument(documentModel, stream, options, true);
		}
		public bool LoadDocument(IDocumentModel documentModel, Stream stream, IImporterOptions options, bool leaveOpen) {
			var model = (DocumentModel)documentModel;
			// The options must be OpenXmlDocumentImporterOptions, or the cast throws.
			model.InternalAPI.LoadDocumentOpenXmlContent(stream, (OpenXmlDocumentImporterOptions)options, leaveOpen);
			model.RaiseAfterImport();
			return true;
		}
	}
}
