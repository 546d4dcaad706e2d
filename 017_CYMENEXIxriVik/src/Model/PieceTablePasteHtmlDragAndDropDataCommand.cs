/*
 * Reads HTML from a drag-and-drop source for pasting, and defines a content type that carries the
 * HTML together with its source URI and fragment start and end. GetContent takes the HTML data as
 * bytes, or as a string encoded to UTF-8, and parses it with HtmlClipboardData to fill that
 * content.
 */
using CYMENEX.Data.Native;
using CYMENEX.Office.Utils;
using CYMENEX.IxriVik.Commands.Internal;
namespace CYMENEX.IxriVik.Model {
	#region HtmlClipboardStringContent
	public class HtmlClipboardStringContent : ClipboardStringContent {
		public HtmlClipboardStringContent(string sourseUri, string content, int fragmentStart, int fragmentEnd) : base(content) {
			SourceUri = sourseUri;
			StartFragment = fragmentStart;
			EndFragment = fragmentEnd;
		}
		public string SourceUri { get; set; }
		public int StartFragment { get; set; }
		public int EndFragment { get; set; }
	}
	#endregion
	public class PieceTablePasteHtmlDragAndDropDataCommand : PieceTablePasteHtmlClipboardDataCommand {
		public PieceTablePasteHtmlDragAndDropDataCommand(PieceTable pieceTable)
			: base(pieceTable) {
		}
		protected internal override ClipboardStringContent GetContent() {
			object textResult = PasteSource.GetData(OfficeDataFormats.Html);
			byte[] bytes = textResult as byte[];
			// The source may return either a byte array or a string; a string is turned into UTF-8
			// bytes so both forms go through the same parser.
			if(bytes == null) {
				string textString = textResult as string;
				bytes = System.Text.Encoding.UTF8.GetBytes(textString);
			}
			HtmlClipboardData htmlClipboardData = new HtmlClipboardData(bytes);
			return new HtmlClipboardStringContent(htmlClipboardData.SourceUri, htmlClipboardData.HtmlContent, htmlClipboardData.StartFragment, htmlClipboardData.EndFragment);
		}
		protected internal override bool IsDataAvailable() {
			// Paste is refused when the document's clipboard options disable HTML, even if the
			// source holds HTML data.
			if(!DocumentModel.ClipboardFormatOptions.CanPasteHtml)
				return false;
			return PasteSource.ContainsData(OfficeDataFormats.Html);
		}
	}
}
