/*
 * Sets the border line color: the color-command base reads the client value from the
 * "FormatBorderLineColor" request parameter and runs the FormatBorderLineColor command.
 */
#region Using Directives


using CYMENEX.Drawing;
using CYMENEX.Web;
using CYMENEX.Web.ASPxSpreadsheet;
using CYMENEX.SyvoRia.Commands;

#endregion

namespace CYMENEX.Web.ASPxSpreadsheet.Internal.Commands {
    public class FormatBorderLineColorWebCommand : WebSpreadsheetColorCommandBase {
        protected const string BorderLineColorParamName = "FormatBorderLineColor";

        public FormatBorderLineColorWebCommand(WebSpreadsheetCommandContext context) : base(context, BorderLineColorParamName, SpreadsheetCommandId.FormatBorderLineColor) {

        }
    }
}
