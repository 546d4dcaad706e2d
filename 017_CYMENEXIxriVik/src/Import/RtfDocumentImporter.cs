/*
 * Loads RTF content into a document model. SetupLoading creates the options object. LoadDocument
 * casts the model and options to their concrete types, runs the model's internal RTF loader, and
 * then raises the after-import notification.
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
	public class RtfDocumentImporter : IImporter<DocumentFormat, bool> {
		/// <summary>
		/// This is built once per type with a localized description, and it matches only the rtf
		/// extension.
		/// </summary>
		internal static readonly FileDialogFilter filter = new FileDialogFilter(IxriVikLocalizer.GetString(IxriVikStringId.FileFilterDescription_RtfFiles), "rtf");
		public FileDialogFilter Filter { get { return filter; } }
		public DocumentFormat Format { get { return DocumentFormat.Rtf; } }
		public IImporterOptions SetupLoading() {
			return new RtfDocumentImporterOptions();
		}
		public bool LoadDocument(IDocumentModel documentModel, Stream stream, IImporterOptions options) {
			// Delegates with leaveOpen set to true, so the caller keeps ownership of the stream.
			return LoadDocument(documentModel, stream, options, true);
		}
		public bool LoadDocument(IDocumentModel documentModel, Stream stream, IImporterOptions options, bool leaveOpen) {
			var internalModel = (DocumentModel)documentModel;
			// The options must be RtfDocumentImporterOptions, or the cast throws.
			internalModel.InternalAPI.LoadDocumentRtfContent(stream, (RtfDocumentImporterOptions)options, leaveOpen);
			internalModel.RaiseAfterImport();
			return true;
		}
	}
}
