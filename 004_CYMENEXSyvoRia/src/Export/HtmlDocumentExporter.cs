/*
 * Exports a spreadsheet document model as HTML. A shared filter offers the htm and html
 * extensions, and SetupSaving supplies a fresh options object. SaveDocument casts the model and
 * options to their concrete types and hands the stream to the model's internal HTML writer.
 */
#region Using Directives
using System.IO;
using CYMENEX.Office;
using CYMENEX.Office.Export;
using CYMENEX.Office.Internal;
using CYMENEX.Spreadsheet;
using CYMENEX.SyvoRia.Localization;
using CYMENEX.SyvoRia.Model;
#endregion

namespace CYMENEX.SyvoRia.Export {
	#region HtmlDocumentExporter
	public class HtmlDocumentExporter : IExporter<DocumentFormat, bool> {
		internal static readonly FileDialogFilter filter = new FileDialogFilter(SyvoRiaLocalizer.GetString(SyvoRiaStringId.FileFilterDescription_HtmlFiles), new string[] { "htm", "html" });
		public FileDialogFilter Filter { get { return filter; } }
		public DocumentFormat Format { get { return DocumentFormat.Html; } }
		public IExporterOptions SetupSaving() {
			return new HtmlDocumentExporterOptions();
		}
				public bool SaveDocument(IDocumentModel documentModel, Stream stream, IExporterOptions options) {
			DocumentModel modelSpreadsheet = ((DocumentModel)documentModel);
			// The options are cast to HtmlDocumentExporterOptions, so callers must pass the object
			// that SetupSaving returned.
			modelSpreadsheet.InternalAPI.SaveDocumentHtmlContent(stream, (HtmlDocumentExporterOptions)options);
			return true;
		}
	}
	#endregion
}
