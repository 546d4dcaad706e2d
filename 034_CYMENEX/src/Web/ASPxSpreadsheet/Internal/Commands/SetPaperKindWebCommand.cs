/*
 * Sets the page paper kind from the "PaperKind" request parameter, through the generic
 * state-command base.
 */
#region Using Directives


using CYMENEX.Drawing.Printing;
using CYMENEX.Web;
using CYMENEX.Web.ASPxSpreadsheet;
using CYMENEX.Web.Internal;
using CYMENEX.SyvoRia.Commands;

#endregion

namespace CYMENEX.Web.ASPxSpreadsheet.Internal.Commands {
    public class SetPaperKindWebCommand : WebSpreadsheetStateCommandBase<DXPaperKind> {
        protected const string PaperKindParamName = "PaperKind";

        public SetPaperKindWebCommand(WebSpreadsheetCommandContext context) : base(context, PaperKindParamName, SpreadsheetCommandId.PageSetupSetPaperKind) {

        }

        /// <summary>
        /// Parsed by member name, case-sensitively; a numeric string also parses, and a null or
        /// unknown name throws.
        /// </summary>
        protected override DXPaperKind ConvertParameter(string clientPaperKind) {
            return (DXPaperKind)System.Enum.Parse(typeof(DXPaperKind), clientPaperKind);
        }
    }
}
