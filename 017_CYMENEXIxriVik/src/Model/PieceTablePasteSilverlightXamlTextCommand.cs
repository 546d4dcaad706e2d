/*
 * Pastes Silverlight XAML from the paste source by reading it as text and importing it into a
 * separate document model. GetContent reads the source's memory stream into a string.
 * PopulateDocumentModelFromContentStringCore re-encodes that string as UTF-8, runs the XAML
 * importer, then applies the image-size setting from sizeCollection.
 */
using System.IO;
using System.Text;
using CYMENEX.Data.Native;
using CYMENEX.Office.Utils;
using CYMENEX.IxriVik.Commands.Internal;
using CYMENEX.IxriVik.Import;
using CYMENEX.IxriVik.Import.Xaml;

namespace CYMENEX.IxriVik.Model {
	public class PieceTablePasteSilverlightXamlTextCommand : PieceTablePasteTextContentConvertedToDocumentModelCommandBase {
		public PieceTablePasteSilverlightXamlTextCommand(PieceTable pieceTable)
			: base(pieceTable) {
		}
		public override DocumentFormat Format { get { return DocumentFormat.Xaml; } }
		protected internal override ClipboardStringContent GetContent() {
			MemoryStream stream = PasteSource.GetData(OfficeDataFormats.SilverlightXaml) as MemoryStream;
			// A missing value, or one that is not a memory stream, gives empty content instead of
			// an error.
			if(stream == null)
				return new ClipboardStringContent(string.Empty);
			// Disposing the reader also closes the source stream; the reader detects the encoding
			// from a byte order mark and otherwise reads UTF-8.
			using(StreamReader sr = new StreamReader(stream)) {
				return new ClipboardStringContent(sr.ReadToEnd());
			}
		}
		protected internal override void PopulateDocumentModelFromContentStringCore(DocumentModel documentModel, ClipboardStringContent content, string sizeCollection) {
			documentModel.DeleteDefaultNumberingList(documentModel.NumberingLists);
			XamlDocumentImporterOptions importerOptions = new XamlDocumentImporterOptions();
			importerOptions.LineBreakSubstitute = DocumentModel.BehaviorOptions.PasteLineBreakSubstitution;
			IXamlImporter xamlImporter = documentModel.InternalAPI.ImporterFactory.CreateXamlImporter(documentModel, importerOptions);
			xamlImporter.Import(PrepareInputStream(content.StringContent));
			// Called after the import so it works on the content the XAML brought in.
			SetSuppressStoreImageSize(documentModel, sizeCollection);
		}
		protected internal Stream PrepareInputStream(string str) {
			return new MemoryStream(Encoding.UTF8.GetBytes(str));
		}
		protected internal override bool IsDataAvailable() {
			return PasteSource.ContainsData(OfficeDataFormats.SilverlightXaml);
		}
	}
}
