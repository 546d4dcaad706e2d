/*
 * Returns the current document as a downloadable file in a requested format. Execution itself does
 * nothing. The work happens in GetResult, which saves the document to memory, builds a file name,
 * and returns the bytes as an attachment response.
 */
using System;
using System.IO;
using CYMENEX.Utils.Commands;
using CYMENEX.Web.ASPxSpreadsheet.Internal;
using CYMENEX.Web.Office.Internal;
using CYMENEX.SyvoRia.Commands;
using CYMENEX.SyvoRia.Web.Internal;

namespace CYMENEX.Web.ASPxSpreadsheet.Internal.Commands {
	public class DownLoadCopyWebCommand : WebSpreadsheetCommandBase {
		protected const string FileFormatParamName = "FileFormat";
		protected const string DefaultFileName = "Spreadsheet1";
		public DownLoadCopyWebCommand(WebSpreadsheetCommandContext context)
			: base(context) {
		}
		protected string FileFormat {
			get {
				string format = RequestParams[FileFormatParamName];
				// A missing, empty or "undefined" format, compared case-insensitively, falls back
				// to the extension of the document's current save format.
				if(string.IsNullOrEmpty(format) || format.ToLower().Equals("undefined")) {
					format = DocumentFormatHelper.GetFileExtensionByFormat(InnerControl.DocumentModel.DocumentSaveOptions.CurrentFormat);
				}
				return format;
			}
		}
		protected override void CustomExecuteImplementation() {
		}
		/// <summary>
		/// No spreadsheet command or UI state is created, because the response is built entirely in
		/// GetResult.
		/// </summary>
		protected override SpreadsheetCommand CreateSpreadsheetCommand() {
			return null;
		}
		protected override ICommandUIState CreateCommandState(SpreadsheetCommand spreadsheetCommand) {
			return null;
		}
		public override DocumentHandlerResponse GetResult(SpreadsheetRenderHelper renderHelper) {
			using(var s = new MemoryStream()) {
				// The format string is mapped to a document format through auto-detection before
				// the document is saved into the stream.
				InnerControl.SaveDocument(s, InnerControl.DocumentModel.AutodetectDocumentFormat(FileFormat, true));
				string fName = Path.GetFileNameWithoutExtension(InnerControl.DocumentModel.DocumentSaveOptions.CurrentFileName);
				// A document with no current file name is downloaded under the default name.
				if(String.IsNullOrEmpty(fName))
					fName = DefaultFileName;
				// The extension is appended directly, with no separator added, so the file name is
				// only correct if FileFormat already carries its own separator.
				var docFile = new ResponseFileInfo(fName + FileFormat, s.ToArray());
				// Marking the file as an attachment makes the browser download it instead of
				// displaying it.
				docFile.AsAttachment = true;
				return new AttachmentDocumentHandlerResponse {
					ContentEncoding = RequestContentEncoding,
					ResponseFile = docFile,
					AutodetectContentType = true
				};
			}
		}
	}
}
