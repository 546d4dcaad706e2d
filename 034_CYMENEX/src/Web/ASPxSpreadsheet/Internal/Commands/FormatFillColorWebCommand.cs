/*
 * Sets the fill color: the color-command base reads the "FormatFillColor" request parameter and
 * runs the FormatFillColor command.
 */
#region Using Directives


using CYMENEX.Drawing;
using CYMENEX.Web;
using CYMENEX.Web.ASPxSpreadsheet;
using CYMENEX.SyvoRia.Commands;

#endregion

namespace CYMENEX.Web.ASPxSpreadsheet.Internal.Commands {
    public class FormatFillColorWebCommand : WebSpreadsheetColorCommandBase {
        protected const string FillColorParamName = "FormatFillColor";

        public FormatFillColorWebCommand(WebSpreadsheetCommandContext context) : base(context, FillColorParamName, SpreadsheetCommandId.FormatFillColor) {

        }
    }
}
