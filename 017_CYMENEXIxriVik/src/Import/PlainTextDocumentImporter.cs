/*
 * Loads plain text into a document model. Its members are virtual, so a derived importer can
 * change the format, the filter, the options or the loading. LoadDocument casts the model and
 * options, runs the model's internal plain-text loader, and raises the after-import notification.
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
	public class PlainTextDocumentImporter : IImporter<DocumentFormat, bool> {
		/// <summary>
		/// This is created once per type with a localized description, and it matches only the txt
		/// extension.
		/// </summary>
		internal static readonly FileDialogFilter filter = new FileDialogFilter(IxriVikLocalizer.GetString(IxriVikStringId.FileFilterDescription_TextFiles), "txt");
	
		public virtual DocumentFormat Format { get { return DocumentFormat.PlainText; } }
		public virtual FileDialogFilter Filter { get { return filter; } }
		public virtual IImporterOptions SetupLoading() {
			return new PlainTextDocumentImporterOptions();
		}
		public virtual bool LoadDocument(IDocumentModel documentModel, Stream stream, IImporterOptions options) {
			// The short overload keeps the stream open. Because this call is virtual, an override
			// of the four-argument overload is what runs.
			return LoadDocument(documentModel, stream, options, true);
		}
		public virtual bool LoadDocument(IDocumentModel documentModel, Stream stream, IImporterOptions options, bool leaveOpen) {
			var model = (DocumentModel)documentModel;
			// The options must be PlainTextDocumentImporterOptions, or the cast throws.
			model.InternalAPI.LoadDocumentPlainTextContent(stream, (PlainTextDocumentImporterOptions)options, leaveOpen);
			model.RaiseAfterImport();
			return true;
		}
	}
}
