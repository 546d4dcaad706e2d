/*
 * Saves a document model in the Docm format through the model's internal Docm writer. It supplies
 * a localized file-dialog filter for the docm extension and new Docm options for each save, and it
 * has no Register method.
 */
using System.Text;
using System.IO;

using CYMENEX.Office;
using CYMENEX.Office.Export.OpenXml;
using CYMENEX.Office.Internal;
using CYMENEX.Office.Localization;
using CYMENEX.IxriVik.Export.OpenXml;
using CYMENEX.IxriVik.Internal;
using CYMENEX.IxriVik.Localization;
using CYMENEX.IxriVik.Model;

namespace CYMENEX.IxriVik.Export
{
	#region DocmDocumentExporter
	public class DocmDocumentExporter : IExporter<DocumentFormat, bool> {
		internal static readonly FileDialogFilter filter = new FileDialogFilter(IxriVikLocalizer.GetString(IxriVikStringId.FileFilterDescription_DocmFiles), "docm");
		#region IExporter Members
		public FileDialogFilter Filter { get { return filter; } }
		public DocumentFormat Format { get { return DocumentFormat.Docm; } }
		public IExporterOptions SetupSaving() {
			return new DocmDocumentExporterOptions();
		}
		/// <summary>
		/// The casts throw InvalidCastException unless given a DocumentModel and
		/// DocmDocumentExporterOptions; true comes back whenever the write does not throw.
		/// </summary>
		public bool SaveDocument(IDocumentModel documentModel, Stream stream, IExporterOptions options) {
			DocumentModel docModel = (DocumentModel)documentModel;
			docModel.InternalAPI.SaveDocumentDocmContent(stream, (DocmDocumentExporterOptions)options);
			return true;
		}
		#endregion
	}
	#endregion
}
