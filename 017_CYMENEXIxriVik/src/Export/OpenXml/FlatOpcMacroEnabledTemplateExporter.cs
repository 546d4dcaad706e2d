/*
 * Exports a macro-enabled Word template as a flat XML package, differing from FlatOpcExporter only
 * in the main document's content type and in whether the VBA project is written.
 */
using System;
using CYMENEX.IxriVik.Export.OpenXml;
using CYMENEX.IxriVik.Model;

namespace CYMENEX.IxriVik.Export.OpenXml {
	#region FlatOpcMacroEnabledTemplateExporter
	public class FlatOpcMacroEnabledTemplateExporter : FlatOpcExporter, IFlatOpcMacroEnabledTemplateExporter {
		public FlatOpcMacroEnabledTemplateExporter(DocumentModel documentModel, FlatOpcMacroEnabledTemplateDocumentExporterOptions options, CustomProperties customProperties)
			: base(documentModel, options, customProperties) {
		}
		public FlatOpcMacroEnabledTemplateExporter(DocumentModel documentModel, FlatOpcMacroEnabledTemplateDocumentExporterOptions options)
			: base(documentModel, options) {
		}
		public FlatOpcMacroEnabledTemplateExporter(DocumentModel documentModel, FlatOpcMacroEnabledTemplateDocumentExporterOptions options, DateTime fileDates)
			: base(documentModel, options, fileDates) {
		}
		protected override string MainDocumentContentType { get { return "application/vnd.ms-word.template.macroEnabledTemplate.main+xml"; } }
		/// <summary>
		/// Both conditions must hold: the VBA content is not empty and macros are allowed.
		/// </summary>
		protected internal override bool ShouldExportVbaProject() {
			return !DocumentModel.VbaProjectContent.IsEmpty && DocumentModel.DocumentCapabilities.MacrosAllowed;
		}
	}
	#endregion
}
