/*
 * Pastes HTML text by importing it into a separate document model through the HTML importer. The
 * command reports no data of its own: GetContent returns empty content and IsDataAvailable returns
 * false, so the HTML imported is whatever content is passed into
 * PopulateDocumentModelFromContentStringCore.
 */
using System.IO;
using System.Text;
using CYMENEX.Data.Native;
using CYMENEX.Office.Utils;
using CYMENEX.IxriVik.API.Native;
using CYMENEX.IxriVik.Commands.Internal;
using CYMENEX.IxriVik.Import;
using CYMENEX.IxriVik.Import.Html;
namespace CYMENEX.IxriVik.Model {
	public class PieceTablePasteHtmlTextCommand : PieceTablePasteTextContentConvertedToDocumentModelCommandBase {
		public PieceTablePasteHtmlTextCommand(PieceTable pieceTable, InsertOptions insertOptions) : base(pieceTable, insertOptions) {
		}
		public PieceTablePasteHtmlTextCommand(PieceTable pieceTable) : base(pieceTable) {
		}
		public override DocumentFormat Format { get { return DocumentFormat.Html; } }
		protected internal override ClipboardStringContent GetContent() {
			return new ClipboardStringContent(string.Empty);
		}
		protected internal override void PopulateDocumentModelFromContentStringCore(DocumentModel documentModel, ClipboardStringContent content, string sizeCollection) {
			// The importer is told the input is UTF-8 and to ignore any meta charset or detection,
			// which matches PrepareInputStream always encoding the string as UTF-8.
			HtmlDocumentImporterOptions importerOptions = new HtmlDocumentImporterOptions();
			importerOptions.SourceUri = string.Empty;
			importerOptions.Encoding = Encoding.UTF8;
			importerOptions.IgnoreMetaCharset = true;
			importerOptions.AutoDetectEncoding = false;
			importerOptions.KeepLineBreaksInParagraphEnd = true;
			// Line breaks are handled using the receiving document's paste line-break
			// substitution, and image loading follows its HTML import setting.
			importerOptions.LineBreakSubstitute = DocumentModel.BehaviorOptions.PasteLineBreakSubstitution;
			importerOptions.AsyncImageLoading = DocumentModel.DocumentImportOptions.Html.AsyncImageLoading;
			// The target model takes import services from the piece table's document and copies
			// its HTML font and image scaling DPI values before the importer is created.
			documentModel.InheritServicesForImport(PieceTable.DocumentModel);
			documentModel.DocumentImportOptions.Html.FontScalingDpiValue = DocumentModel.DocumentImportOptions.Html.FontScalingDpiValue;
			documentModel.DocumentImportOptions.Html.ImageScalingDpi = DocumentModel.DocumentImportOptions.Html.ImageScalingDpi;
			IHtmlImporter htmlImporter = documentModel.InternalAPI.ImporterFactory.CreateHtmlImporter(documentModel, importerOptions);
			htmlImporter.Import(PrepareInputStream(content.StringContent));
		}
		/// <summary>
		/// Wraps the string's UTF-8 bytes in a new memory stream positioned at its start.
		/// </summary>
		protected internal Stream PrepareInputStream(string str) {
			return new MemoryStream(Encoding.UTF8.GetBytes(str));
		}
		protected internal override bool IsDataAvailable() {
			return false;
		}
	}
}
