/*
 * Loads XAML content into a document model. SetupLoading creates the options. LoadDocument casts
 * the model and options to their concrete types, runs the model's internal XAML loader, and raises
 * the after-import notification.
 */
using System.IO;
using CYMENEX.Office.Import;
using CYMENEX.Office.Internal;
using CYMENEX.Utils;
using CYMENEX.IxriVik.Export;
using CYMENEX.IxriVik.Import.Xaml;
using CYMENEX.IxriVik.Model;
using CYMENEX.IxriVik.Services;
using CYMENEX.Office;
using CYMENEX.IxriVik.History;

namespace CYMENEX.IxriVik.Import {
	public class XamlDocumentImporter : IImporter<DocumentFormat, bool> {
		/// <summary>
		/// Reuses the XAML exporter's filter instance.
		/// </summary>
		public FileDialogFilter Filter { get { return XamlDocumentExporter.filter; } }
		public DocumentFormat Format { get { return DocumentFormat.Xaml; } }
		public IImporterOptions SetupLoading() {
			return new XamlDocumentImporterOptions();
		}
		public bool LoadDocument(IDocumentModel documentModel, Stream stream, IImporterOptions options) {
			// Delegates with leaveOpen set to true.
			return LoadDocument(documentModel, stream, options, true);
		}
		public bool LoadDocument(IDocumentModel documentModel, Stream stream, IImporterOptions options, bool leaveOpen) {
			var model = (DocumentModel)documentModel;
			// The options must be XamlDocumentImporterOptions, or the cast throws.
			model.InternalAPI.LoadDocumentXamlContent(stream, (XamlDocumentImporterOptions)options, leaveOpen);
			model.RaiseAfterImport();
			return true;
		}
	}
}
