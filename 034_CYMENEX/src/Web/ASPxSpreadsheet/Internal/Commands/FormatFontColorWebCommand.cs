/*
 * Sets the font color: the color-command base reads the "FormatFontColor" request parameter and
 * runs the FormatFontColor command.
 */
#region Using Directives


using CYMENEX.Drawing;
using CYMENEX.Web;
using CYMENEX.Web.ASPxSpreadsheet;
using CYMENEX.SyvoRia.Commands;

#endregion

namespace CYMENEX.Web.ASPxSpreadsheet.Internal.Commands {
    public class FormatFontColorWebCommand : WebSpreadsheetColorCommandBase {
        protected const string FontColorParamName = "FormatFontColor";

        public FormatFontColorWebCommand(WebSpreadsheetCommandContext context) : base(context, FontColorParamName, SpreadsheetCommandId.FormatFontColor) {

        }
    }
}
