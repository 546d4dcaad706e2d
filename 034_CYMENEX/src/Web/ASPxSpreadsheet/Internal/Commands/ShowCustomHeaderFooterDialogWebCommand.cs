/*
 * Web command for the custom header and footer dialog whose CustomExecuteImplementation override
 * is empty, so running it changes no document state here.
 */
using CYMENEX.SyvoRia.Commands;
using CYMENEX.Utils.Commands;
using CYMENEX.SyvoRia.Forms;

namespace CYMENEX.Web.ASPxSpreadsheet.Internal.Commands {
    #region ShowCustomHeaderFooterDialogWebCommand
    public class ShowCustomHeaderFooterDialogWebCommand : CustomCommandExecuteImplementationBase {
        public ShowCustomHeaderFooterDialogWebCommand(WebSpreadsheetCommandContext context) : base(context) { }
        protected override void CustomExecuteImplementation() {
        }
    }
    #endregion
}
