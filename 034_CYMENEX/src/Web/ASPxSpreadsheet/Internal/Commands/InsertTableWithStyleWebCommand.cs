/*
 * Inserts a table with a chosen style: it reuses the state building of InsertTableWebCommand but
 * creates the inner FormatAsTable command and takes the style from the TableStyle request value.
 */
using CYMENEX.SyvoRia.Commands;
using CYMENEX.Utils.Commands;
using CYMENEX.SyvoRia.Forms;

namespace CYMENEX.Web.ASPxSpreadsheet.Internal.Commands {
    #region InsertTableWithStyleWebCommand
    public class InsertTableWithStyleWebCommand : InsertTableWebCommand {
        protected const string TableStyleParamName = "TableStyle";
        protected string TableStyleName { get { return RequestParams[TableStyleParamName]; } }
        public InsertTableWithStyleWebCommand(WebSpreadsheetCommandContext context) : base(context) { }
        protected override SpreadsheetCommand CreateSpreadsheetCommand() {
            return InnerControl.CreateCommand(SpreadsheetCommandId.FormatAsTable);
        }
        protected override string GetTableStyleName() {
            return TableStyleName;
        }
    }
    #endregion
}
