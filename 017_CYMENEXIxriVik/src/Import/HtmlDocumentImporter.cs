/*
 * Loads HTML content into a document model. SetupLoading supplies a fresh options object.
 * LoadDocument casts the model and the options to their concrete types, hands the stream to the
 * model's internal HTML loader, and then raises the after-import notification.
 */
using System.IO;
using CYMENEX.Office.Import;
using CYMENEX.Office.Internal;
using CYMENEX.IxriVik.Localization;
using CYMENEX.IxriVik.Model;
using CYMENEX.IxriVik.Services;
using CYMENEX.Office;
using CYMENEX.IxriVik.History;

namespace CYMENEX.IxriVik.Import {
	public class HtmlDocumentImporter : IImporter<DocumentFormat, bool> {
		/// <summary>
		/// This is built once, when the type is initialized, so the localized description is read
		/// at that point; the filter matches both the htm and html extensions.
		/// </summary>
		internal static readonly FileDialogFilter filter = new FileDialogFilter(IxriVikLocalizer.GetString(IxriVikStringId.FileFilterDescription_HtmlFiles), "htm", "html");
		public FileDialogFilter Filter { get { return filter; } }
		public DocumentFormat Format { get { return DocumentFormat.Html; } }
		public IImporterOptions SetupLoading() {
			return new HtmlDocumentImporterOptions();
		}
		public bool LoadDocument(IDocumentModel documentModel, Stream stream, IImporterOptions options) {
			// The short overload always passes leaveOpen as true, so the caller's stream stays
			// open.
			return LoadDocument(documentModel, stream, options, true);
		}
		public bool LoadDocument(IDocumentModel documentModel, Stream stream, IImporterOptions options, bool leaveOpen) {
			var internalModel = (DocumentModel)documentModel;
			// The options must be HtmlDocumentImporterOptions, such as the object SetupLoading
			// returns; options of any other type make the cast throw.
			internalModel.InternalAPI.LoadDocumentHtmlContent(stream, (HtmlDocumentImporterOptions)options, leaveOpen);
			internalModel.RaiseAfterImport();
			return true;
		}
	}
}
