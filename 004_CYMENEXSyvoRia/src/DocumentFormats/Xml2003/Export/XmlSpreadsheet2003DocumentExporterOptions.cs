/*
 * Exporter options whose format is XML Spreadsheet 2003, with all other behavior inherited from
 * DocumentExporterOptions.
 */
using CYMENEX.Spreadsheet;
using CYMENEX.SyvoRia.Export;
namespace CYMENEX.SyvoRia.DocumentFormats.Xml2003.Export {
	public class XmlSpreadsheet2003DocumentExporterOptions : DocumentExporterOptions {
		protected internal override DocumentFormat Format { get { return DocumentFormat.XmlSpreadsheet2003; } }
	}
}
