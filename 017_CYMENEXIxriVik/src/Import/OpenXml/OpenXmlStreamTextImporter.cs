/*
 * Reuses the Open XML importer to pull out plain text instead of building a document. The
 * overridden append methods only store the latest text in currentText, with paragraph and section
 * breaks stored as "\r\n". GetCurrentText hands that text out and clears it. GetTextReader wraps
 * these strings in an ImportContentEnumerator and then a LazyTextReader.
 */
#region Using Directives
using System.Collections.Generic;
using System.IO;
using CYMENEX.Office;
using CYMENEX.IxriVik.Model;
using CYMENEX.Utils;
#endregion

namespace CYMENEX.IxriVik.Import.OpenXml {
	#region OpenXmlStreamTextImporter
	public class OpenXmlStreamTextImporter : OpenXmlImporter {
		string currentText;
		public OpenXmlStreamTextImporter(DocumentModel documentModel, OpenXmlDocumentImporterOptions options)
			: base(documentModel, options) {
		}
		public TextReader GetTextReader(Stream stream, bool leaveOpen) {
			IEnumerator<string> textEnumerator = GetTextEnumerator(stream, leaveOpen);
			return new LazyTextReader(textEnumerator);
		}
		protected internal override void AppendText(string text) {
			// Overwrites rather than appends, so only the last text stored before GetCurrentText
			// is called is handed out.
			this.currentText = text;
		}
		protected internal override ParagraphIndex AppendParagraph() {
			this.currentText = "\r\n";
			// No paragraph is created, so a fixed zero index is returned.
			return ParagraphIndex.Zero;
		}
		protected internal override void AppendSection() {
			this.currentText = "\r\n";
		}
		IEnumerator<string> GetTextEnumerator(Stream stream, bool leaveOpen) {
			return new ImportContentEnumerator<string>(this, GetCurrentText, stream, leaveOpen);
		}
		string GetCurrentText() {
			string result = this.currentText;
			// Clearing makes a later call return null unless something was appended in between.
			this.currentText = null;
			return result;
		}
	}
	#endregion
}
