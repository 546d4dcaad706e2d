/*
 * Saves a document model in the XLSB format. It supplies a shared file dialog filter with a
 * localized description and the xlsb extension, and creates fresh XlsbDocumentExporterOptions for
 * each save.
 */
using System.Text;
using System.IO;
using CYMENEX.Localization;
using CYMENEX.Office.Export;
using CYMENEX.Office.Internal;
using CYMENEX.SyvoRia.Model;
using CYMENEX.SyvoRia.Localization;
using CYMENEX.Spreadsheet;
namespace CYMENEX.SyvoRia.Export {
	public class XlsbDocumentExporter : IExporter<DocumentFormat, bool> {
		internal static readonly FileDialogFilter filter = new FileDialogFilter(SyvoRiaLocalizer.GetString(SyvoRiaStringId.FileFilterDescription_XlsbFiles), "xlsb");
		public FileDialogFilter Filter { get { return filter; } }
		public DocumentFormat Format { get { return DocumentFormat.Xlsb; } }
		public IExporterOptions SetupSaving() {
			return new XlsbDocumentExporterOptions();
		}
		public bool SaveDocument(CYMENEX.Office.IDocumentModel documentModel, Stream stream, IExporterOptions options) {
			// Both casts are direct, so any other model or options type throws
			// InvalidCastException. The method returns true whenever the save call returns.
			DocumentModel worksheetDocumentModel = (DocumentModel)documentModel;
			worksheetDocumentModel.InternalAPI.SaveDocumentXlsbContent(stream, (XlsbDocumentExporterOptions)options);
			return true;
		}
	}
}
