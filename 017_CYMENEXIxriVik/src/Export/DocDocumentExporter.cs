/*
 * Saves a document model in the Doc format. The exporter reports its localized file-dialog filter,
 * creates new options for each save and passes the stream to the model's internal Doc writer.
 * Register adds one instance to an export manager taken from a service provider.
 */
using System;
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


namespace CYMENEX.IxriVik.Export {
	#region DocDocumentExporter
	public class DocDocumentExporter : IExporter<DocumentFormat, bool> {
		internal static readonly FileDialogFilter filter = new FileDialogFilter(IxriVikLocalizer.GetString(IxriVikStringId.FileFilterDescription_DocFiles), "doc");
		#region IExporter Members
		public FileDialogFilter Filter { get { return filter; } }
		public DocumentFormat Format { get { return DocumentFormat.Doc; } }
		public IExporterOptions SetupSaving() {
			return new DocDocumentExporterOptions();
		}
		/// <summary>
		/// Both casts throw InvalidCastException unless given a DocumentModel and
		/// DocDocumentExporterOptions, such as those SetupSaving returns; true comes back whenever
		/// the write does not throw.
		/// </summary>
		public bool SaveDocument(IDocumentModel documentModel, Stream stream, IExporterOptions options) {
			DocumentModel docModel = (DocumentModel)documentModel;
			docModel.InternalAPI.SaveDocumentDocContent(stream, (DocDocumentExporterOptions)options);
			return true;
		}
		#endregion
		#region Register
		public static void Register(IServiceProvider provider) {
			// A null provider or a missing export manager service means nothing is registered, and
			// no error is raised.
			if (provider == null) return;
			IDocumentExportManagerService exportManagerService = provider.GetService(typeof(IDocumentExportManagerService)) as IDocumentExportManagerService;
			if (exportManagerService != null) exportManagerService.RegisterExporter(new DocDocumentExporter());
		}
		#endregion
	}
	#endregion
}
