/*
 * Declares a factory with sixteen creation methods, one per import format. Each takes a
 * DocumentModel and that format's options type, and returns a format-specific importer interface.
 * Unlike the exporter factory, none of these methods takes CustomProperties.
 */
using CYMENEX.IxriVik.Model;
using CYMENEX.IxriVik.Import;
using CYMENEX.IxriVik.Import.Rtf;
using CYMENEX.IxriVik.Import.Html;
using CYMENEX.IxriVik.Import.Mht;
using CYMENEX.IxriVik.Import.OpenDocument;
using CYMENEX.Office.Doc.Internal.HtmlConverter;
using CYMENEX.IxriVik.Import.WordML;
using CYMENEX.IxriVik.Import.Doc;
using CYMENEX.IxriVik.Import.Xaml;
using CYMENEX.IxriVik.Import.OpenXml;

namespace CYMENEX.IxriVik.Model {
	public interface IDocumentImportersFactory {
		/// <summary>
		/// Every parameter here is named DocumentModel, the same as its type, so named-argument
		/// calls use that spelling throughout.
		/// </summary>
		IRtfImporter CreateRtfImporter(DocumentModel DocumentModel, RtfDocumentImporterOptions options);
		IHtmlImporter CreateHtmlImporter(DocumentModel DocumentModel, HtmlDocumentImporterOptions options);
		IMhtImporter CreateMhtImporter(DocumentModel DocumentModel, MhtDocumentImporterOptions options);
		IOpenDocumentTextImporter CreateOpenDocumentTextImporter(DocumentModel DocumentModel, OpenDocumentImporterOptions options);
		IWordMLImporter CreateWordMLImporter(DocumentModel DocumentModel, WordMLDocumentImporterOptions options);
		IDocImporter CreateDocImporter(DocumentModel DocumentModel, DocDocumentImporterOptions options);
		IDotImporter CreateDotImporter(DocumentModel DocumentModel, DotDocumentImporterOptions options);
		IXamlImporter CreateXamlImporter(DocumentModel DocumentModel, XamlDocumentImporterOptions options);
		IOpenXmlImporter CreateOpenXmlImporter(DocumentModel DocumentModel, OpenXmlDocumentImporterOptions options);
		/// <summary>
		/// Docm, Dotx and Dotm importers follow the OpenXml one, each with its own options type, so
		/// their settings are configured separately per variant.
		/// </summary>
		IDocmImporter CreateDocmImporter(DocumentModel DocumentModel, DocmDocumentImporterOptions options);
		IDotxImporter CreateDotxImporter(DocumentModel DocumentModel, DotxDocumentImporterOptions options);
		IDotmImporter CreateDotmImporter(DocumentModel DocumentModel, DotmDocumentImporterOptions options);
		/// <summary>
		/// As in the exporter factory, the four FlatOpc creators cover the plain, template,
		/// macro-enabled and macro-enabled template variants.
		/// </summary>
		IFlatOpcImporter CreateFlatOpcImporter(DocumentModel DocumentModel, FlatOpcDocumentImporterOptions options);
		IFlatOpcTemplateImporter CreateFlatOpcTemplateImporter(DocumentModel DocumentModel, FlatOpcTemplateDocumentImporterOptions options);
		IFlatOpcMacroEnabledImporter CreateFlatOpcMacroEnabledImporter(DocumentModel DocumentModel, FlatOpcMacroEnabledDocumentImporterOptions options);
		IFlatOpcMacroEnabledTemplateImporter CreateFlatOpcMacroEnabledTemplateImporter(DocumentModel DocumentModel, FlatOpcMacroEnabledTemplateDocumentImporterOptions options);
	}
}
