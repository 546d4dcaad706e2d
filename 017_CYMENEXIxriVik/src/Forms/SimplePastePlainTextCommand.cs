/*
 * Pastes clipboard text as plain text, keeping only the part before the first line break and
 * inserting it at the selection end of the main piece table.
 */
using IxriVikDocumentFormat = CYMENEX.IxriVik.DocumentFormat;
using CYMENEX.IxriVik.API.Native;
using CYMENEX.IxriVik.Commands.Internal;
using CYMENEX.IxriVik.Export.Rtf;
using CYMENEX.IxriVik.Internal;
using CYMENEX.IxriVik.Model;
using CYMENEX.IxriVik.Utils;

namespace CYMENEX.IxriVik.Forms {
	public class SimplePastePlainTextCommand : PastePlainTextCommand {
		public SimplePastePlainTextCommand(IRichEditControl control)
			: base(control) {
		}
		public override IxriVikDocumentFormat Format { get { return IxriVikDocumentFormat.PlainText; } }
		protected internal override void ModifyModel() {
			string text = GetTextData();
			// When there is no text data, the paste does nothing.
			if (text == null)
				return;
			text = GetFirstLine(text);
			DocumentModel.MainPieceTable.InsertPlainText(DocumentModel.Selection.End, text);
		}
		/// <summary>
		/// Copies characters until the first '\n' or '\r'. For "ab\r\ncd" the result is "ab", and
		/// text with no break is returned whole.
		/// </summary>
		string GetFirstLine(string text) {
			System.Text.StringBuilder result = new System.Text.StringBuilder();
			for (int i = 0; i < text.Length; i++) {
				if (text[i] != '\n' && text[i] != '\r')
					result.Append(text[i]);
				else
					return result.ToString();
			}
			return result.ToString();
		}
		protected internal override bool IsDataAvailable() {
			// Any one of the three text formats counts as available data.
			return CYMENEX.Portable.PortableClipboard.ContainsData(CYMENEX.Office.Utils.OfficeDataFormats.UnicodeText) || CYMENEX.Portable.PortableClipboard.ContainsData(CYMENEX.Office.Utils.OfficeDataFormats.Text) || CYMENEX.Portable.PortableClipboard.ContainsData(CYMENEX.Office.Utils.OfficeDataFormats.OemText);
		}
	}
}
