/*
 * Sets the border line style from the "FormatBorderLineStyle" request parameter, through the
 * generic state-command base.
 */
#region Using Directives


using CYMENEX.Export.Xl;
using CYMENEX.Web;
using CYMENEX.Web.ASPxSpreadsheet;
using CYMENEX.SyvoRia.Commands;

#endregion

namespace CYMENEX.Web.ASPxSpreadsheet.Internal.Commands {
    public class FormatBorderLineStyleWebCommand : WebSpreadsheetStateCommandBase<XlBorderLineStyle> {
        protected const string BorderLineStyleParamName = "FormatBorderLineStyle";

        public FormatBorderLineStyleWebCommand(WebSpreadsheetCommandContext context) : base(context, BorderLineStyleParamName, SpreadsheetCommandId.FormatBorderLineStyle) {

        }
        /// <summary>
        /// Enum.Parse matches member names case-sensitively and also accepts numeric strings; it
        /// throws on a null or unknown value.
        /// </summary>
        protected override XlBorderLineStyle ConvertParameter(string clientBorderLineStyle) {
            return (XlBorderLineStyle)System.Enum.Parse(typeof(XlBorderLineStyle), clientBorderLineStyle);
        }
    }
}
