/*
 * Character properties exporter for revision groups: a property is written whenever its use flag
 * is set, even when it equals the default. A false boolean is written as its keyword followed by
 * 0, so keyword k gives k for true and k0 for false.
 */
using CYMENEX.IxriVik.Model;

namespace CYMENEX.IxriVik.Export.Rtf {
	#region RtfRevisionCharacterPropertiesExporter
	public class RtfRevisionCharacterPropertiesExporter : RtfCharacterPropertiesExporter {
		public RtfRevisionCharacterPropertiesExporter(DocumentModel documentModel, IRtfExportHelper rtfExportHelper, RtfBuilder rtfBuilder, RtfDocumentExporterOptions options)
			: base(documentModel, rtfExportHelper, rtfBuilder, options) {
		}
		protected override void ExportBooleanProperty(bool value, bool useValue, string keyword) {
			if (useValue)
				RtfBuilder.WriteCommand(GetBooleanValue(value, keyword));
		}
		protected override bool ShouldExportValue<T>(T value, bool useValue, T defaultValue) {
			return useValue;
		}
		string GetBooleanValue(bool value, string keyword) {
			if (value)
				return keyword;
			else
				return keyword + "0"; 
		}
	}
	#endregion
}
