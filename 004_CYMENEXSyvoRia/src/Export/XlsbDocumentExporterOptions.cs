/*
 * XLSB export options that turn clipboard mode off on reset, after the base reset. CopyFrom
 * carries ClipboardMode over only when the source is also XLSB options.
 */
using CYMENEX.Office.Export;
using CYMENEX.SyvoRia.Model;
using CYMENEX.Spreadsheet;
namespace CYMENEX.SyvoRia.Export {
	public class XlsbDocumentExporterOptions : OpenXmlDocumentExporterOptions {
		protected internal override DocumentFormat Format { get { return DocumentFormat.Xlsb; } }
		protected internal override void ResetCore() {
			base.ResetCore();
			ClipboardMode = false;
		}
		public override void CopyFrom(IExporterOptions value) {
			base.CopyFrom(value);
			XlsbDocumentExporterOptions xlsbOptions = value as XlsbDocumentExporterOptions;
			if (xlsbOptions != null) {
				this.ClipboardMode = xlsbOptions.ClipboardMode;
			}
		}
	}
}
