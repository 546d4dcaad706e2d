/*
 * Moves or copies a sheet. The "BeforeVisibleSheetIndex" and "CreateCopy" request parameters are
 * wrapped in MoveOrCopySheetCommandParameters, which becomes the UI state value of the core
 * MoveOrCopySheet command.
 */
#region Using Directives


using CYMENEX.Utils.Commands;
using CYMENEX.Spreadsheet;
using CYMENEX.SyvoRia.Commands;
using CYMENEX.SyvoRia.Commands.Internal;

#endregion

namespace CYMENEX.Web.ASPxSpreadsheet.Internal.Commands {
    public class MoveOrCopySheetWebCommand : StandardCommandExecuteImplementationBase {
        protected const string BeforeVisibleSheetIndexParamName = "BeforeVisibleSheetIndex";
        protected const string CreateCopyParamName = "CreateCopy";

        public MoveOrCopySheetWebCommand(WebSpreadsheetCommandContext context) : base(context) {

        }
        protected override SpreadsheetCommand CreateSpreadsheetCommand() {
            return InnerControl.CreateCommand(SpreadsheetCommandId.MoveOrCopySheet);
        }
        protected override ICommandUIState CreateCommandState(SpreadsheetCommand spreadsheetCommand) {
            MoveOrCopySheetCommandParameters param = new MoveOrCopySheetCommandParameters(BeforeVisibleSheetIndex, CreateCopy);
            return new DefaultValueBasedCommandUIState<MoveOrCopySheetCommandParameters>() { Value = param };
        }
        /// <summary>
        /// Both values are parsed on every read. A missing or malformed parameter makes int.Parse
        /// or bool.Parse throw, and bool.Parse accepts only true or false, in any letter case.
        /// </summary>
        protected int BeforeVisibleSheetIndex { get { return int.Parse(RequestParams[BeforeVisibleSheetIndexParamName]); } }
        protected bool CreateCopy { get { return bool.Parse(RequestParams[CreateCopyParamName]); } }
    }
}
