/*
 * Applies a number format to the selected cells, taking the format string from a field that
 * SetFormatString fills. Callers must set it before the command runs, because FormatString returns
 * null until then.
 */
#region Using Directives


using CYMENEX.Office.Drawing;
using CYMENEX.Utils.Commands;
using CYMENEX.Printing.Native;
using CYMENEX.Web;
using CYMENEX.Web.ASPxSpreadsheet;
using CYMENEX.Web.ASPxSpreadsheet.Internal.JSONTypes;
using CYMENEX.Web.ASPxSpreadsheet.Localization;
using CYMENEX.Web.Internal;
using CYMENEX.Web.Internal.JSONData;
using CYMENEX.Web.Internal.JSONTypes;
using CYMENEX.SyvoRia;
using CYMENEX.SyvoRia.Commands;
using CYMENEX.SyvoRia.Commands.Internal;
using CYMENEX.SyvoRia.Export.Utils;
using CYMENEX.SyvoRia.Forms;
using CYMENEX.SyvoRia.Internal;
using CYMENEX.SyvoRia.Layout;
using CYMENEX.SyvoRia.Model;
using CYMENEX.SyvoRia.Native;

#endregion

namespace CYMENEX.Web.ASPxSpreadsheet.Internal.Commands {
    public class ApplyCellFormatWebCommand : ChangeSelectedCellsNumberFormatCommand {
        string formatString;

        public ApplyCellFormatWebCommand(ISpreadsheetControl control) : base(control) { }

        /// <summary>
        /// Overrides the base command's format source with the value stored by SetFormatString.
        /// </summary>
        protected override internal string FormatString {
            get {
                return formatString;
            }
        }

        protected internal void SetFormatString(string format) {
            formatString = format;
        }
    }
}
