/*
 * Handles a custom callback request as a command derived from
 * WorkSessionChangingCommandExecuteImplementation. Its CustomExecuteImplementation override is
 * empty, so the command makes no document change of its own, and whatever happens on this path is
 * decided by the base class.
 */
#region Using Directives


using CYMENEX.Office.Drawing;
using CYMENEX.Utils.Commands;
using CYMENEX.Spreadsheet;
using CYMENEX.Web.ASPxSpreadsheet;
using CYMENEX.Web.ASPxSpreadsheet.Localization;
using CYMENEX.Web.Internal;
using CYMENEX.Web.Internal.JSONTypes;
using CYMENEX.Web.Utils;
using CYMENEX.SyvoRia.Commands;
using CYMENEX.SyvoRia.Forms;
using CYMENEX.SyvoRia.Internal.NumberConverters;
using CYMENEX.SyvoRia.Model;
using CYMENEX.SyvoRia.Native;
using CYMENEX.SyvoRia.Printing;

#endregion

namespace CYMENEX.Web.ASPxSpreadsheet.Internal.Commands {

    public class CustomCallbackWebCommand : WorkSessionChangingCommandExecuteImplementation {
        
        public CustomCallbackWebCommand(WebSpreadsheetCommandContext context): base(context) {

        }
        protected override void CustomExecuteImplementation() {

        }
    }
}
