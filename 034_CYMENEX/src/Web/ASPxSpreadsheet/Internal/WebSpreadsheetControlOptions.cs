/*
 * Document options for the web spreadsheet control, built over an InnerSpreadsheetDocumentServer
 * and adding no settings of its own.
 */
using CYMENEX.SyvoRia.Commands;
using CYMENEX.SyvoRia.Internal;

namespace CYMENEX.Web.ASPxSpreadsheet.Internal {
    public class WebSpreadsheetControlOptions : CYMENEX.Spreadsheet.DocumentOptions {
        public WebSpreadsheetControlOptions(InnerSpreadsheetDocumentServer documentServer) : base(documentServer) {
        }
    }
}
