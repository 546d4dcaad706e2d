/*
 * Declares a factory with seventeen creation methods, one per export format. Each takes the
 * DocumentModel to export and that format's own options type, and returns a format-specific
 * exporter interface, so callers depend only on that interface. Thirteen of the methods also take
 * CustomProperties; the plain text, HTML, MHT and XAML creators do not.
 */
using CYMENEX.IxriVik.Model;
using CYMENEX.IxriVik.Export;
using CYMENEX.IxriVik.Export.Rtf;
using CYMENEX.IxriVik.Export.PlainText;
using CYMENEX.IxriVik.Export.Html;
using CYMENEX.IxriVik.Export.Mht;
using CYMENEX.IxriVik.Export.OpenXml;
using CYMENEX.IxriVik.Export.OpenDocument;
using CYMENEX.IxriVik.Export.Xaml;
using CYMENEX.IxriVik.Export.WordML;
using CYMENEX.IxriVik.Export.Doc;

namespace CYMENEX.IxriVik.Model {
	public interface IDocumentExportersFactory {
		IRtfExporter CreateRtfExporter(DocumentModel modelForExport, RtfDocumentExporterOptions options, CustomProperties customProperties);
		/// <summary>
		/// PlainText, Html, Mht and Xaml creators take no CustomProperties argument, so those
		/// exporters receive custom properties only if their options or model carry them.
		/// </summary>
		IPlainTextExporter CreatePlainTextExporter(DocumentModel modelForExport, PlainTextDocumentExporterOptions options);
		IHtmlExporter CreateHtmlExporter(DocumentModel documentModel, HtmlDocumentExporterOptions options);
		IMhtExporter CreateMhtExporter(DocumentModel modelForExport, MhtDocumentExporterOptions options);
		IOpenXmlExporter CreateOpenXmlExporter(DocumentModel modelForExport, OpenXmlDocumentExporterOptions options, CustomProperties customProperties);
		IDocmExporter CreateDocmExporter(DocumentModel modelForExport, DocmDocumentExporterOptions options, CustomProperties customProperties);
		IDotxExporter CreateDotxExporter(DocumentModel modelForExport, DotxDocumentExporterOptions options, CustomProperties customProperties);
		IDotmExporter CreateDotmExporter(DocumentModel modelForExport, DotmDocumentExporterOptions options, CustomProperties customProperties);
		/// <summary>
		/// The four FlatOpc creators cover the plain, template, macro-enabled and macro-enabled
		/// template variants, each paired with its own options type.
		/// </summary>
		IFlatOpcExporter CreateFlatOpcExporter(DocumentModel modelForExport, FlatOpcDocumentExporterOptions options, CustomProperties customProperties);
		IFlatOpcTemplateExporter CreateFlatOpcTemplateExporter(DocumentModel modelForExport, FlatOpcTemplateDocumentExporterOptions options, CustomProperties customProperties);
		IFlatOpcMacroEnabledExporter CreateFlatOpcMacroEnabledExporter(DocumentModel modelForExport, FlatOpcMacroEnabledDocumentExporterOptions options, CustomProperties customProperties);
		IFlatOpcMacroEnabledTemplateExporter CreateFlatOpcMacroEnabledTemplateExporter(DocumentModel modelForExport, FlatOpcMacroEnabledTemplateDocumentExporterOptions options, CustomProperties customProperties);
		/// <summary>
		/// Parameter names vary across this interface (modelForExport, documentModel,
		/// DocumentModel), so callers using named arguments must match each method's own spelling.
		/// </summary>
		IOpenDocumentTextExporter CreateOpenDocumentTextExporter(DocumentModel DocumentModel, OpenDocumentExporterOptions options, CustomProperties customProperties);
		IXamlExporter CreateXamlExporter(DocumentModel documentModel, XamlDocumentExporterOptions options);
		IWordMLExporter CreateWordMLExporter(DocumentModel modelForExport, WordMLDocumentExporterOptions options, CustomProperties customProperties);
		IDocExporter CreateDocExporter(DocumentModel DocumentModel, DocDocumentExporterOptions options, CustomProperties customProperties);
		IDotExporter CreateDotExporter(DocumentModel DocumentModel, DotDocumentExporterOptions options, CustomProperties customProperties);
	}
}
