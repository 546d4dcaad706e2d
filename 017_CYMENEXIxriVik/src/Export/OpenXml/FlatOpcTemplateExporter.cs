/*
 * Exports a Word template as a flat XML package; everything but the main document's content type
 * comes from FlatOpcExporter.
 */
using CYMENEX.Office.Utils;
using System;
using CYMENEX.XtraExport.Xlsx;
using CYMENEX.Utils.Zip;
using CYMENEX.Utils;
using CYMENEX.Office.Services.Implementation;
using CYMENEX.IxriVik.Export.OpenXml;
using CYMENEX.IxriVik.Model;

namespace CYMENEX.IxriVik.Export.OpenXml {
	#region FlatOpcTemplateExporter
	public class FlatOpcTemplateExporter : FlatOpcExporter, IFlatOpcTemplateExporter {
		public FlatOpcTemplateExporter(DocumentModel documentModel, FlatOpcTemplateDocumentExporterOptions options, CustomProperties customProperties)
			: base(documentModel, options, customProperties) {
		}
		public FlatOpcTemplateExporter(DocumentModel documentModel, FlatOpcTemplateDocumentExporterOptions options)
			: base(documentModel, options) {
		}
		public FlatOpcTemplateExporter(DocumentModel documentModel, FlatOpcTemplateDocumentExporterOptions options, DateTime fileDates)
			: base(documentModel, options, fileDates) {
		}
		/// <summary>
		/// Only this content type tells a reader that the package holds a template rather than a
		/// document.
		/// </summary>
		protected override string MainDocumentContentType { get { return "application/vnd.openxmlformats-officedocument.wordprocessingml.template.main+xml"; } }
	}
	#endregion
}
