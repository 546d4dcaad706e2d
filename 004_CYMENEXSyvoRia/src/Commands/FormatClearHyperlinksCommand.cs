/*
 * Removes hyperlinks from each selected range through the base per-range loop, guarding each range
 * with a pivot-table check. The CheckError override here only tests pivot removal; it neither
 * removes pivot tables nor checks bounded ranges.
 */
using CYMENEX.Utils.Commands;
using CYMENEX.SyvoRia.Localization;
using CYMENEX.SyvoRia.Model;
namespace CYMENEX.SyvoRia.Commands {
    #region FormatClearHyperlinksCommand
    public class FormatClearHyperlinksCommand : ClearSelectedCellsCommand {
        public FormatClearHyperlinksCommand(ISpreadsheetControl control)
            : base(control) {
        }
        #region ICommand implementation
        public override SpreadsheetCommandId Id { get { return SpreadsheetCommandId.FormatClearHyperlinks; } }
        public override SyvoRiaStringId MenuCaptionStringId { get { return SyvoRiaStringId.MenuCmd_FormatClearHyperlinks; } }
        public override SyvoRiaStringId DescriptionStringId { get { return SyvoRiaStringId.MenuCmd_FormatClearHyperlinksDescription; } }
        #endregion
        protected internal override void ModifyRange(CYMENEX.SyvoRia.Model.CellRange range) {
            // CheckError inspects the whole selection, not just this range. With three selected
            // ranges it runs three times and reports a blocking error once per range.
            if(!CheckError())
                ActiveSheet.ClearHyperlinks(range, false, true, ErrorHandler);
        }
        protected override void UpdateUIStateCore(ICommandUIState state) {
            base.UpdateUIStateCore(state);
            ApplyActiveSheetProtection(state);
        }
        /// <summary>
        /// Returns true after reporting the error, which skips the clear; when there is no error it
        /// returns false.
        /// </summary>
        protected internal override bool CheckError() {
            PivotTableCollection pivots = ActiveSheet.PivotTables;
            IModelErrorInfo error = pivots.CanRangesRemove(ActiveSheet.Selection.SelectedRanges, true, RemoveCellMode.ShiftCellsLeft);
            if(error != null) {
                ErrorHandler.HandleError(error);
                return true;
            }
            return false;
        }
    }
    #endregion
}
