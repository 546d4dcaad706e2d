/*
 * Exports a macro-enabled Word document as a flat XML package. It reuses FlatOpcExporter unchanged
 * except for the main document content type and the rule for writing the VBA project.
 */
using System;
using CYMENEX.Utils.Zip;
using CYMENEX.Office.Utils;
using CYMENEX.Utils;
using CYMENEX.Office.Services.Implementation;
using CYMENEX.IxriVik.Export.OpenXml;
using CYMENEX.IxriVik.Model;

namespace CYMENEX.IxriVik.Export.OpenXml {
	#region FlatOpcMacroEnabledExporter
	public class FlatOpcMacroEnabledExporter : FlatOpcExporter, IFlatOpcMacroEnabledExporter {
		public FlatOpcMacroEnabledExporter(DocumentModel documentModel, FlatOpcMacroEnabledDocumentExporterOptions options, CustomProperties customProperties)
			: base(documentModel, options, customProperties) {
		}
		public FlatOpcMacroEnabledExporter(DocumentModel documentModel, FlatOpcMacroEnabledDocumentExporterOptions options)
			: base(documentModel, options) {
		}
		public FlatOpcMacroEnabledExporter(DocumentModel documentModel, FlatOpcMacroEnabledDocumentExporterOptions options, DateTime fileDates)
			: base(documentModel, options, fileDates) {
		}
		protected override string MainDocumentContentType { get { return "application/vnd.ms-word.document.macroEnabled.main+xml"; } }
		/// <summary>
		/// The VBA project is exported only when the model holds VBA content and the document's
		/// capabilities allow macros; failing either test leaves it out.
		/// </summary>
		protected internal override bool ShouldExportVbaProject() {
			return !DocumentModel.VbaProjectContent.IsEmpty && DocumentModel.DocumentCapabilities.MacrosAllowed;
		}
	}
	#endregion
}
