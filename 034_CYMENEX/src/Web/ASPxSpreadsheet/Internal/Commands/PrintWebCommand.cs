/*
 * Exports the document to PDF and returns it for display in the browser. Execution does nothing.
 * GetResult builds the PDF response only when printing is allowed; otherwise it falls back to the
 * base result.
 */
using CYMENEX.Utils.Commands;
using CYMENEX.Web.ASPxSpreadsheet.Internal;
using CYMENEX.Web.Office.Internal;
using CYMENEX.XtraPrinting;
using CYMENEX.SyvoRia.Commands;
using CYMENEX.SyvoRia.Model;
using CYMENEX.SyvoRia.Web.Internal;
using System.IO;

namespace CYMENEX.Web.ASPxSpreadsheet.Internal.Commands {
    public class PrintWebCommand : WebSpreadsheetCommandBase {
        public PrintWebCommand(WebSpreadsheetCommandContext context) : base(context) {
        }
        protected override void CustomExecuteImplementation() {
        }
        protected override SpreadsheetCommand CreateSpreadsheetCommand() {
            return null;
        }
        protected override bool CommandExecuteAllowed() {
            return InnerControl.Options.InnerBehavior.PrintAllowed;
        }
        protected override ICommandUIState CreateCommandState(SpreadsheetCommand spreadsheetCommand) {
            return null;
        }
        public override DocumentHandlerResponse GetResult(SpreadsheetRenderHelper renderHelper) {
            // Checked again here because GetResult builds the file regardless of whether Execute
            // ran.
            if(CommandExecuteAllowed()) {
                string fName = string.Empty;
                using (MemoryStream s = new MemoryStream()) {
                    var expOptions = new PdfExportOptions();
                    // The PDF asks the viewer to show its print dialog when opened, and images are
                    // not converted to JPEG.
                    expOptions.ShowPrintDialogOnOpen = true;
                    expOptions.ConvertImagesToJpeg = false;
                    InnerControl.ExportToPdf(s, expOptions);
                    fName = Path.GetFileNameWithoutExtension(InnerControl.DocumentModel.DocumentSaveOptions.CurrentFileName);
                    // Without a current file name, the default "Spreadsheet1" is used.
                    if(string.IsNullOrEmpty(fName))
                        fName = "Spreadsheet1";
                    // The original extension is replaced, so "Budget.xlsx" becomes "Budget.pdf".
                    var mFile = new ResponseFileInfo(fName + ".pdf", s.ToArray());
                    // Not an attachment, so the browser can open the PDF in place.
                    mFile.AsAttachment = false;
                    return new AttachmentDocumentHandlerResponse {
                        ContentEncoding = RequestContentEncoding,
                        ResponseFile = mFile,
                        AutodetectContentType = true
                    };
                }
            }
            // Reached only when printing is not allowed.
            return base.GetResult(renderHelper);
        }
    }
}
